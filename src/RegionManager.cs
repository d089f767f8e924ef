/*
 * Keeps an ordered list of regions and finds one either by a tile it contains or by its castle
 * location. Each lookup scans in insertion order and returns the first match, or null if nothing
 * matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class RegionManager {

    private List<Region> regionList;

    public RegionManager() {
        regionList = new List<Region>();
    }

    public void addNewRegion(Region newRegion) {
        this.regionList.Add(newRegion);
    }

    public void resetManager() {
        this.regionList.Clear();
    }

    public Region getRegionAtVector(Vector2 vector) {
        foreach (Region r in this.regionList) {
            if (r.regionContainsPoint(vector)) {
                return r;
            }
        }

        return null;
    }

    public void updateRegion(Region r, Vector2 v) {
        // r must already be in the list, because IndexOf returns -1 otherwise and the indexer then
        // throws.
        int index = regionList.IndexOf(r);
        regionList[index].addTileToRegion(v);
    }

    /// <summary>
    /// Returns the region whose castle is at the vector, or null.
    /// </summary>
    public Region getRegionOfCastle(Vector2 vector) {
        foreach (Region r in this.regionList) {
            if (r.getCastleLoc() == vector) {
                return r;
            }
        }
        return null;
    }

}
