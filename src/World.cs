using UnityEngine;


/// <summary>
/// Owns the tile grid of width 2^detail + 1 and converts a height map into terrain types.
/// </summary>
public class World {

    /// <summary>
    /// the fields of world that are mostly different maps that will be populated
    /// </summary>
    private Tile[,] tiles;
    public int detail;
    public int width;
    private int worldIteration;

    /// <summary>
    /// constructer that sets varied fields and the width of the tile array
    /// </summary>
    /// <param name="detail"></param>
    public World (int detail) {
		this.detail = detail;
		width = (int)Mathf.Pow (2, detail) + 1;
		tiles = new Tile[width, width];
	}

    /// <summary>
    /// getter for tile array width
    /// </summary>
    /// <returns></returns>
    public int getWorldWidth() {
        return width;
    }

    /// <summary>
    /// client for populating tile types into tile map
    /// also calls algo for fill in the array for the mapping to create a random
    /// world.
    /// </summary>
    /// <returns></returns>
    public Tile[,] generateWorld() {
        // Each call uses a new seed, so repeated generations differ but the sequence repeats
        // between runs.
        diamondSquare DS = new diamondSquare(detail, worldIteration);
        worldIteration += 1;
        float[,] result = DS.generateMap();
		for (int x=0; x<width; x++) {
            for (int y=0; y<width; y++) {
                tiles[x, y] = new Tile(x, y, result[x, y]);

                // Heights below -0.2 are water, up to 1 grass, above 1 dirt; corner values start
                // within -1..1.
                if ((result[x, y] < -0.2)) {
					tiles[x, y].Type = Tile.TileTypes.Water;
                }  else if (result[x, y] <= 1) {
					tiles[x, y].Type = Tile.TileTypes.Grass;
				} else {
					tiles[x, y].Type = Tile.TileTypes.Dirt;
				}
			}
		}
		return tiles;
	}

    /// <summary>
    /// returns the tile object at a give vector position in the array
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public Tile getTileAt(int x, int y) {
        // Any out-of-range coordinate maps to tile (0,0) instead of throwing.
        if (x < 0 || x >= width || y < 0 || y >= width) {
            return getTileAt(0, 0);
        }
        return tiles[x, y];
    }


}
