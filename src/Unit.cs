using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves one tile per turn along a stack of tiles, popped from the next step outward.
/// </summary>
public class Unit : MonoBehaviour {

    public Vector2 positionVec;

    private int movementPoints = 1;
    public Stack<Tile> path;
    public Tile currentTile { get; protected set; }
    public Tile destinationTile { get; protected set; }

    /// <summary>
    /// A constructor on a MonoBehaviour is not run by AddComponent, so units added that way start
    /// with defaults.
    /// </summary>
    public Unit(Vector2 v) {
        path = null;
        currentTile = WorldController.Instance.world.getTileAt ((int)v.x,(int)v.y);
        positionVec = v;
        destinationTile = null;
    }

    /// <summary>
    /// runs the interaction from the Unit controller to set the new path
    /// </summary>
    /// <param name="path"></param>
    public void registerNewPath(Stack<Tile> path) {
        this.path = path;
        path.Pop();
    }

    /// <summary>
    /// resets the movement to the base of 1
    /// </summary>
    public void resetMovement() {
        movementPoints = 1;
    }

    /// <summary>
    /// if there is a path moves the unit along the path, and pops off the
    /// array (which starts at the end) 
    /// </summary>
    /// <returns></returns>
    public Vector2 moveUnit() {
        if (path != null) {
            if (path.Count == 0 || movementPoints == 0) {
                return new Vector2(0, 0);
            }
            Tile t = path.Pop();
            int i = t.X;
            int j = t.Y;
            positionVec.x = i;
            positionVec.y = j;
            currentTile = t;
        
            Debug.Log("Moving unit to: " + i + ", " + j);
            // Spends the single movement point; resetMovement must be called before the next step.
            movementPoints = 0;
            return new Vector2(i, j);
        } else {
            return new Vector2(0, 0);
        }
    }
}
