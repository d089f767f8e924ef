using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the tile grid, its sprites and castles, and maps every tile to its nearest castle.
/// </summary>
public class WorldController {

    public World world { get; protected set; }
    public static WorldController Instance { get; protected set; }


    private int detail;

    private static int width;
    private int noOfMines;
    private GameObject gc;
    private List<GameObject> tileObjectList;
    private List<GameObject> castleObjectList;
    private Sprite[] sprites;
    private Vector2 startPoint;
    private Tile[,] tileMap;
    private int[,] mineMap;
    
    /// <summary>
    /// Constructer that populates the world,
    /// sets vital variables. pushes tiles to be instantiated into the world etc.
    /// </summary>
    /// <param name="go"></param>
    /// <param name="detail"></param>
    public WorldController(GameObject go, int detail) {

        // A second controller only logs, then replaces Instance.
        if (Instance != null) {
            Debug.Log("There should never be more than one WorldController objects");
        }

        gc = go;

        tileObjectList = new List<GameObject>();
        castleObjectList = new List<GameObject>();
        Instance = this;
        
        this.detail = detail;

        // Width is 2^detail + 1, matching World and diamondSquare; detail 4 gives 17.
        width = (int)Mathf.Pow(2, detail) + 1;

        world = new World(detail);
        startPoint = new Vector2(0, 0);

        // The static width is shared, so a later controller with another detail resizes getMapSize
        // for everyone.
        mineMap = new int[width, width];
        for (int i = 0; i < width; i ++) {
            for (int j = 0; j < width; j ++) {
                mineMap[i, j] = 0;
            }
        }

        // Sprite indices used below (0 castle, 1 grass, 2 dirt, 5 water) depend on the sheet's
        // load order.
        sprites = Resources.LoadAll<Sprite>("Sprites/terrain");

        PopulateTileMap();
        addCastles();
        assignTileToRegions();
    }

    /// <summary>
    /// regenerates the the world each time the scene changes
    /// </summary>
    /// <param name="newDetail"></param>
    ///
    public void regenerate (int newDetail) {
        // This call runs against the old tile map before it is destroyed and rebuilt.
        addCastles();

        detail = newDetail;
        width = (int)Mathf.Pow(2, detail) + 1;
        startPoint = new Vector2(0, 0);
        // A new detail needs a world and a mine map of the new width.
        if (world.detail != detail) {
            world = new World(detail);
            mineMap = new int[width, width];
        }

        foreach (GameObject go in tileObjectList) {
            GameObject.Destroy(go);
        }

        foreach (GameObject go in castleObjectList) {
            GameObject.Destroy(go);
        }

        PopulateTileMap();
        addCastles();
        assignTileToRegions();
    }

    public void assignRandomRegion() {
        
    }

    /// <summary>
    /// method thats called in the Unit controller to see if there is a unit at the castle.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool isCastleAtPoint(int x, int y) {
        // No bounds check; coordinates outside the grid throw.
        if (tileMap[x, y].isCastle()) {
            return true;
        }
        return false;
    }


    /// <summary>
    /// just returns the width. used in mostly calculations 
    /// </summary>
    /// <returns></returns>
    public static int getMapSize() {
        return width;
    }

    /// <summary>
    /// getter for the current world
    /// </summary>
    /// <returns></returns>
    public World getWorld() {
        return world;
    }

    /// <summary>
    /// getter for the map of tiles
    /// </summary>
    /// <returns></returns>
    public Tile[,] getTileMap() {
        return tileMap;
    }

    /// <summary>
    /// This populates the 2d array with all the new tiles that will be instatntiated into the world
    /// </summary>
    public void PopulateTileMap() {
        // Each call draws a new map because World advances its iteration and so its seed.
        tileMap = world.generateWorld();

        for (int x = 0; x < width; x++) {
            for (int y = 0; y < width; y++) {
                if (tileMap[x, y].Type == Tile.TileTypes.Water) {
                    instantiateTile("1", x, y);
                } else if (tileMap[x, y].Type == Tile.TileTypes.Grass) {
                    instantiateTile("0", x, y);
                } else {
                    instantiateTile("2", x, y);
                }
            }
        }
    }

    /// <summary>
    /// This actualy instatiates the tiles that have been decided to be in the world
    /// gives it a sprite and arranges them in the gc gameObject
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void instantiateTile(string prefabPrefix, int x, int y) {
        GameObject tilePrefab = Resources.Load("tile_0") as GameObject;
        GameObject go = GameObject.Instantiate(tilePrefab, Vector3.zero, Quaternion.identity);
        go.name = "tile_" + x + "_" + y;
        go.transform.parent = gc.transform;
        go.transform.position = new Vector3(startPoint.x + x, startPoint.y + y, 0);
        tileMap[x, y].setGameObject(go);
        tileObjectList.Add(go);

        if (prefabPrefix.Equals("0")) {
            go.GetComponent<SpriteRenderer>().sprite = sprites[1];
        } else if (prefabPrefix.Equals("1")) {
            go.GetComponent<SpriteRenderer>().sprite = sprites[5];
        } else if (prefabPrefix.Equals("2")) {
            go.GetComponent<SpriteRenderer>().sprite = sprites[2];
        }
    }
    /// <summary>
    /// draws the sprites castle and sets it to show up in some places. 
    /// </summary>
    private void addCastles() {
        // There should be one castle for approx each 17^2 tiles.
        for (int x = 0; x < width/5; x ++) {
            int i = Random.Range(5, width - 5);
            int j = Random.Range(5, width - 5);
            for (int k = 0; !isValidCastleLocation(i, j) && k < 21; k++) {
                i = Random.Range(5, width - 5);
                j = Random.Range(5, width - 5);
            }
            if (isValidCastleLocation(i, j)) {
                tileMap[i, j].setCastle(true);
                tileMap[i, j].getGameObject().GetComponent<SpriteRenderer>().sprite = sprites[0];
            }
        }
    }

    /// <summary>
    /// iterates through whole map and based on a computation that figures out the closest castel to the tile
    /// gives the region a new vector which is the castle location
    /// </summary>
    private void assignTileToRegions() {
        for (int x = 0; x < width; x ++) {
            for (int y = 0; y < width; y ++) {
                tileMap[x, y].setRegion(getClosestCastleToPoint(x, y));
            }
        }
    }

    /// <summary>
    /// searches the whole TileMap for castles and returns the one closest to the tile,
    /// or 0,0 if there is no castle.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private Vector2 getClosestCastleToPoint(int x, int y) {
        // -1 marks that no castle has been found yet; with no castles every tile gets (0,0).
        double distance = -1;
        Vector2 closestCastle = new Vector2(0, 0);
        for (int i = 0; i < width; i ++) {
            for (int j = 0; j < width; j ++) {
                if (tileMap[i,j].isCastle()) {
                    // Plain Euclidean distance; ties keep the first castle in scan order.
                    double temp = Mathf.Sqrt(Mathf.Pow(x - i, 2) + Mathf.Pow(y - j, 2));
                    if (distance < 0.0 || temp < distance) {
                        distance = temp;
                        closestCastle = new Vector2(i, j);
                    }
                }
            }
        }
        return closestCastle;
    }

    /// <summary>
    /// uses the logic of buffers and the likes to determine if a place is valid for a castle to be drawn at
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private bool isValidCastleLocation(int x, int y) {
        if (tileMap[x,y].isCastle()) {
            return false;
        }
        // Rejects tiles within 4 of any edge; the caller already keeps picks 5 away.
        if (x < 4 || y < 4 || x >= width - 4 || y >= width - 4) {
            return false;
        }
        // Checks a 12 by 12 box from x-6 to x+5, so the spacing is asymmetric and row and column 0
        // are skipped by the bounds test.
        for (int i = x - 6; i < x + 6; i ++) {
            for (int j = y - 6; j < y + 6; j ++) {
                if (i < width && i > 0 && j < width && j > 0) {
                    if (tileMap[i, j].isCastle()) {
                        return false;
                    }
                }
            }
        }

        // Water tiles never get castles.
        if (tileMap[x,y].Type == Tile.TileTypes.Water) {
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// this instantiates the mines in the from the mining mini game
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void instantiateMine(int x, int y) {
        // A cell holds at most one mine; repeated calls there leave the count unchanged.
        if (mineMap[x , y] == 0) {
            GameObject minePrefab = Resources.Load("Mine") as GameObject;
            GameObject go = GameObject.Instantiate(minePrefab, Vector3.zero, Quaternion.identity);
            go.name = "mine_" + x + "_" + y;
            go.transform.parent = gc.transform;
            // z of -0.1 draws mines just in front of their tile.
            go.transform.position = new Vector3(startPoint.x + x, startPoint.y + y, -0.1f);
            mineMap[x, y] = 1;
            noOfMines += 1;
        }
    }

    /// <summary>
    /// so other classes can see the noOfMines as its a private variable
    /// </summary>
    /// <returns></returns>
    public int getNoOfMines() {
        return noOfMines;
    }

}
