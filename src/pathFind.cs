using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the shortest land path between two tiles by A* search over the tile grid.
/// </summary>
public class pathFind {

    /// <summary>
    /// A* search stepping to the four neighbours, each step costing 1, with the Manhattan distance
    /// as the estimate. Water tiles are never entered, as units can't stand in the ocean.
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="grid"></param>
    /// <returns>the path with from on top and to at the bottom, or from alone if to can't be reached</returns>
    public static Stack<Tile> A(Tile from, Tile to, Tile[,] grid) {
        Dictionary<Tile, int> cost = new Dictionary<Tile, int>();
        Dictionary<Tile, Tile> cameFrom = new Dictionary<Tile, Tile>();
        List<Tile> open = new List<Tile>();
        cost[from] = 0;
        open.Add(from);
        while (open.Count > 0 && !cameFrom.ContainsKey(to)) {
            Tile current = open[0];
            foreach (Tile t in open) {
                if (cost[t] + distance(t, to) < cost[current] + distance(current, to)) {
                    current = t;
                }
            }
            open.Remove(current);
            foreach (Tile next in neighbours(current, grid)) {
                if (next.Type != Tile.TileTypes.Water && (!cost.ContainsKey(next) || cost[current] + 1 < cost[next])) {
                    cost[next] = cost[current] + 1;
                    cameFrom[next] = current;
                    open.Add(next);
                }
            }
        }

        Stack<Tile> path = new Stack<Tile>();
        for (Tile t = to; cameFrom.ContainsKey(t) && t != from; t = cameFrom[t]) {
            path.Push(t);
        }
        path.Push(from);
        return path;
    }

    /// <summary>
    /// the Manhattan distance between two tiles
    /// </summary>
    private static int distance(Tile a, Tile b) {
        return System.Math.Abs(a.X - b.X) + System.Math.Abs(a.Y - b.Y);
    }

    /// <summary>
    /// the tiles left, right, below and above a tile that lie inside the grid
    /// </summary>
    private static List<Tile> neighbours(Tile t, Tile[,] grid) {
        List<Tile> list = new List<Tile>();
        int[,] steps = { { -1, 0 }, { 1, 0 }, { 0, -1 }, { 0, 1 } };
        for (int i = 0; i < 4; i++) {
            int x = t.X + steps[i, 0];
            int y = t.Y + steps[i, 1];
            if (x >= 0 && y >= 0 && x < grid.GetLength(0) && y < grid.GetLength(1)) {
                list.Add(grid[x, y]);
            }
        }
        return list;
    }
}
