using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Tracks placed units on a width by width grid, with unitMap holding a type per cell and
/// unitObjectMap holding the GameObject in that cell.
/// </summary>
public class UnitController : MonoBehaviour {

    public Unit unitScript;

    private Dictionary<string, Sprite> sprites;
    private int[,] unitMap;
    private GameObject[,] unitObjectMap;
    private GameObject selectedUnit;
    private int index;
    private int width;
    public int currentHealth;
    private static int maxHealth = 100;

    //MonoBehaviour overrides

    // Use this for initialization
    private void Start() {
        // A second controller logs a message but still finishes Start, so it keeps its own maps
        // while Instance points at the first one.
        if (Instance != null) {
            Debug.Log("There should only ever be one unit controller");
        } else {
            Instance = this;
        }

        // WorldController.Instance must already exist, so the world is built before this Start
        // runs.
        width = WorldController.Instance.world.getWorldWidth();

        unitMap = new int[width, width];
        unitObjectMap = new GameObject[width, width];

        selectedUnit = null;

        // Sprite names become dictionary keys; two sprites with the same name make Add throw.
        Sprite[] tempSprites = Resources.LoadAll<Sprite>("Sprites/");
        sprites = new Dictionary<string, Sprite>();
        for (int i = 0; i < tempSprites.Length; i++) {
            sprites.Add(tempSprites[i].name, tempSprites[i]);
        }

        currentHealth = maxHealth;
    }

    public static UnitController Instance { get; protected set; }

    /// <summary>
    /// iterate through 2d array of the unitObjectMap
    /// if object is not null move it
    /// registering new position so that it can't be moved aain
    /// </summary>
    public void moveUnits() {
        Debug.Log("Moving Units");
        // Scans the whole grid, so a unit moved to a cell later in the scan order can be visited
        // and moved again within the same pass.
        for (int i=0; i<width; i++) {
            for (int j = 0; j < width; j++) {
                if (unitObjectMap[i, j] != null) {
                    Vector2 movement = unitObjectMap[i, j].GetComponent<Unit>().moveUnit();
                    // moveUnit returns (0,0) for "no move".
                    if (movement.x != 0 || movement.y != 0) {
                        unitObjectMap[i, j].transform.position = new Vector3(movement.x, movement.y, -2);
                        unitMap[(int)movement.x, (int)movement.y] = unitMap[i, j];
                        unitMap[i, j] = 0;
                        unitObjectMap[(int)movement.x, (int)movement.y] = unitObjectMap[i, j];
                        unitObjectMap[i, j] = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the skirmish scene as soon as any unit sits on a castle tile.
    /// </summary>
    public void isUnitAtCastle() {
        for (int i = 0; i < width; i++) {
            for (int j = 0; j < width; j++) {
                if (WorldController.Instance.isCastleAtPoint(i,j) && unitObjectMap[i,j] != null) {
                    SceneManager.LoadScene("miniGame_Skirmish");
                }
            }
        }
    }

    /// <summary>
    /// iterate through 2d array of the unitObjectMap
    /// and damage the enemy wherever it shares a square with a unit
    /// </summary>
    public void meetEnemy() {
        UnitController Enemy = Instance;
        for (int i = 0; i < width; i++) {
            for (int j = 0; j < width; j++) {
                if (Enemy.unitObjectMap[i, j] && unitObjectMap[i, j] != null) {
                    Enemy.AddjustCurrentHealth(-10);

                }

            }
        }
    }

    /// <summary>
    /// resets the movement of every unit on the map
    /// </summary>
    public void resetMovement() {
        for (int i=0; i < width; i++) {
            for (int j = 0; j < width ; j++) {
                if(unitObjectMap[i,j] != null) {
                    unitObjectMap[i, j].GetComponent<Unit>().resetMovement();
                }
            }
        }
    }

    /// <summary>
    /// take a vector and look it up in the unitObjectMap
    /// if no unit is selected select the unit at the point
    /// otherwise move the selection to the unit at the point
    /// </summary>
    /// <param name="v"></param>
    public void toggleUnitSelect(Vector2 v) {
        // With nothing selected, clicking an empty cell leaves the selection empty.
        if (selectedUnit == null) {
            if (unitObjectMap[(int)v.x, (int)v.y] != null) {
                selectedUnit = unitObjectMap[(int)v.x, (int)v.y];
                unitObjectMap[(int)v.x, (int)v.y].GetComponent<SpriteRenderer>().sprite = sprites["spear_Icon_Selected"];
            }
        } else if (selectedUnit != unitObjectMap[(int)v.x, (int)v.y]) {
            selectedUnit.GetComponent<SpriteRenderer>().sprite = sprites["spear_Icon"];
            selectedUnit = unitObjectMap[(int)v.x, (int)v.y];
            if (selectedUnit != null) {
                selectedUnit.GetComponent<SpriteRenderer>().sprite = sprites["spear_Icon_Selected"];
            }
        }
    }

    /// <summary>
    /// getter for the object in the game world of the selected unit GameObject type
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public GameObject getUnitObjectAt(int x, int y) {
        return unitObjectMap[x, y];
    }

    /// <summary>
    /// removes the unit int, and the object GameObject in game
    /// </summary>
    public void removeUnit() {
        int x = (int)selectedUnit.transform.position.x;
        int y = (int)selectedUnit.transform.position.y;
        Debug.Log("Preparing to delete unit at: " + x + ", " + y);

        unitMap[x, y] = 0;

        Destroy(unitObjectMap[x, y]);
        unitObjectMap[x, y] = null;
    }

    /// <summary>
    /// places a unit of the given type at the vector unless the tile is water
    /// or already occupied, and records the type in the unit map.
    /// </summary>
    /// <param name="v"></param>
    /// <param name="type"></param>
    public void addUnit(Vector2 v, int type) {
        // Out-of-range coordinates throw here before the water check, since the array is indexed
        // directly.
        int value = unitMap[(int)v.x, (int)v.y];
        Tile t = WorldController.Instance.world.getTileAt((int)v.x, (int)v.y);
        if (t.Type != Tile.TileTypes.Water) {
            // Only the pair type 1 on a cell holding 1 counts as occupied; other types overwrite
            // the cell and can leave an earlier object orphaned.
            if (type == 1 && value == 1) {
                // Some sort of feedback?
                Debug.Log("Tile already occupied");
            } else {
                unitMap[(int)v.x, (int)v.y] = type;
                GameObject unitPrefab = Resources.Load("GenericUnit") as GameObject;
                GameObject go = Instantiate(unitPrefab, Vector3.zero, Quaternion.identity);
                index++;
                go.AddComponent<Unit>();
                // z of -2 draws units in front of tiles at 0 and mines at -0.1.
                go.transform.position = new Vector3(v.x, v.y, -2);
                go.transform.parent = this.transform;
                // Objects are named by a running counter, so names stay unique unless Death lowers
                // the counter.
                go.name = index.ToString();
                unitObjectMap[(int)v.x, (int)v.y] = go;
                Debug.Log("Unit object added at: " + go.transform.position.x + ", " + go.transform.position.y);
            }
        } else {
            Debug.Log("Cannot place units in the ocean!");
        }
        // Records the type even when placement was refused, including on water.
        unitMap[(int)v.x, (int)v.y] = type;
    }

    /// <summary>
    /// use the tile map in the world contoller to assess the path form the selected tile to the 
    /// input x and y value.
    /// tell the unit its new path.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void moveUnitTo(int x, int y) {
        if (selectedUnit != null) {
            Debug.Log("Finding path to: " + x + ", " + y);
            Tile fromTile = WorldController.Instance.world.getTileAt((int)selectedUnit.transform.position.x, (int)selectedUnit.transform.position.y);
            Tile toTile = WorldController.Instance.world.getTileAt(x, y);
            Tile[,] grid = WorldController.Instance.getTileMap();

            selectedUnit.GetComponent<Unit>().registerNewPath(pathFind.A(fromTile, toTile, grid));
        }
    }
    //Death of a unit//
    public void AddjustCurrentHealth(int adjust)
    {

        currentHealth += adjust;

        if (currentHealth <= 0)
        {
            currentHealth = 0;
            Death();
        }

        if (currentHealth > maxHealth)
            currentHealth = maxHealth;
        if (maxHealth < 1)
            maxHealth = 1;
    }
    /// <summary>
    /// Destroys the whole controller object, not a single unit.
    /// </summary>
    public void Death()
    {
        if(currentHealth == 0)
        {
            Destroy(gameObject);
            index = index - 1; 
        }
    }

}
