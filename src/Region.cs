using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A castle location plus the list of tile coordinates belonging to it; duplicates are allowed.
/// </summary>
public class Region {

    // Keep the list of all tiles in this region.
    private List<Vector2> regionTiles;
    private Vector2 castleLocation;

    public Region(Vector2 castleLoc) {
        castleLocation = castleLoc;
        regionTiles = new List<Vector2>();
    }

    /// <summary>
    /// add a tile to the region
    /// </summary>
    /// <param name="newTile"></param>
    public void addTileToRegion(Vector2 newTile) {
        this.regionTiles.Add(newTile);
    }

    /// <summary>
    /// add a list of tiles to the region
    /// </summary>
    /// <param name="newTileList"></param>
    public void addTilesToRegion (List<Vector2> newTileList) {
        this.regionTiles.AddRange(newTileList);
    }

    /// <summary>
    /// nutral an enemy tile
    /// </summary>
    /// <param name="tile"></param>
    public void removeTileFromRegion(Vector2 tile) {
        this.regionTiles.Remove(tile);
    }

    /// <summary>
    /// does given list contain a give val
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public bool regionContainsPoint(Vector2 p) {
        foreach (Vector2 v in regionTiles) {
            if (v == p) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// getter for the tiles in the region
    /// </summary>
    /// <returns></returns>
    public List<Vector2> getRegionTiles() {
        return regionTiles;
    }

    /// <summary>
    /// getter for the closest castle location - region
    /// </summary>
    /// <returns></returns>
    public Vector2 getCastleLoc() {
        return castleLocation;
    }
}
