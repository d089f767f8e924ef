/*
 * Records units at grid positions in one list and the GameObjects spawned for them in another.
 * Both are appended in the same addUnit call, so the two lists stay in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitManager {

    private List<Unit> unitList;
    private List<GameObject> unitObjectList;
    private GameObject currentSelectedUnit;

    // Use this for initialization
    public UnitManager () {
        unitList = new List<Unit>();
        unitObjectList = new List<GameObject>();
        currentSelectedUnit = null;
	}

    public void addUnit(Vector2 v) {
        unitList.Add(new Unit(v));
        instantiateUnitObject(v);
    }

    public void instantiateUnitObject(Vector2 v) {
        GameObject unitPrefab = Resources.Load("GenericUnit") as GameObject;
        // The prefab is spawned at the origin, then moved to the tile position with a z of -1,
        // nearer than the z of 0 used for tiles.
        GameObject go = GameObject.Instantiate(unitPrefab, Vector3.zero, Quaternion.identity);
        // Find where we need to place the unit
        go.transform.position = new Vector3(v.x, v.y, -1);
        unitObjectList.Add(go);
    }

    public void doUnitSelection(Vector2 v) {
        
    }
}
