using System;
using UnityEngine;

/// <summary>
/// tile fields
/// </summary>
public class Tile {
	private int x;
	private int y;
	private float height;
	private string resource;
	private bool castle;
	private GameObject tileObject;

	/// <summary>
	/// Coordinates of the nearest castle as set by the world controller, (0,0) if there were no
	/// castles.
	/// </summary>
	private Vector2 region;
	
	public enum TileTypes { Water, Grass, Dirt};
	/// <summary>
	/// Defaults to Water until generateWorld sets it.
	/// </summary>
	private TileTypes type;

    /// <summary>
    /// constructer for the tile as it cant be isnatntiated with a game object
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="height"></param>
	public Tile (int x, int y, float height) {
		this.x = x;
		this.y = y;
		this.height = height;
		this.castle = false;
		// Starts with no resource and no castle.
		this.resource = string.Empty;
	}

    /// <summary>
    /// get and set tile type
    /// </summary>
	public TileTypes Type {
		get {
			return type;
		}

		set {
			this.type = value;
		}
	}

    /// <summary>
    /// getter for the tile height
    /// </summary>
    /// <returns></returns>
	public float getHeight() {
		return height;
	}

    /// <summary>
    /// getter for x position
    /// </summary>
	public int X {
		get {
			return x;
		}

		set {
			x = value;
		}
	}

    /// <summary>
    /// getter for y position
    /// </summary>
	public int Y {
		get {
			return y;
		}

		set {
			y = value;
		}
	}

    /// <summary>
    /// set a castle 
    /// </summary>
    /// <param name="isCastle"></param>
	public void setCastle(bool isCastle) {
		this.castle = isCastle;
	}

    /// <summary>
    /// return if the tile is a castle
    /// </summary>
    /// <returns></returns>
	public bool isCastle() {
		return this.castle;
	}

    /// <summary>
    /// set a resource on the tile
    /// </summary>
    /// <param name="resource"></param>
	public void setResource(string resource) {
		this.resource = resource;
	}

    /// <summary>
    /// return the resource string
    /// </summary>
    /// <returns></returns>
	public string getResource() {
		return this.resource;
	}

    /// <summary>
    /// set the game object for the tile
    /// </summary>
    /// <param name="go"></param>
    public void setGameObject(GameObject go) {
		tileObject = go;
	}

    /// <summary>
    /// return the tile object
    /// </summary>
    /// <returns></returns>
    public GameObject getGameObject() {
		return tileObject;
	}

    /// <summary>
    /// set the region vector 
    /// </summary>
    /// <param name="region"></param>
	public void setRegion(Vector2 region) {
		this.region = region;
	}

    /// <summary>
    /// return the region vector
    /// </summary>
    /// <returns></returns>
    public Vector2 getRegion() {
		return region;
	}

}
