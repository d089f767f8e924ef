/*
 * Turns mouse and keyboard input into map actions. Each frame it finds the tile under the cursor
 * and snaps the hover highlight to it. It also pans and zooms the camera, and sends left clicks to
 * unit or building actions according to actionMode. The mode is a string set by the setMode_
 * buttons and reset to Select by Escape; modeText shows it. Gold moves through GameController: 50
 * per unit, 10 per mine, and 20 refunded on delete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MouseController : MonoBehaviour {

    public GameObject hoverHighlight;
    public GameController gameCtrl;

    public UnitController unitctrl;

    public Text modeText;

    /// <summary>
    /// Expected values are Select, BuildUnit, BuildMine and Delete; any other value makes left
    /// clicks do nothing.
    /// </summary>
    private string actionMode = "Select";
    
    private Vector3 lastFramePosition;
    private Vector3 currentFramePosition;
    private Tile tileUnderMouse;

    private Dictionary<string, Sprite> sprites;

    // Use this for initialization
    void Start () {
        // Every sprite under Resources/Sprites is keyed by name; two sprites with the same name
        // make Dictionary.Add throw.
        Sprite[] array = Resources.LoadAll<Sprite>("Sprites/");
        sprites = new Dictionary<string, Sprite>();

        foreach(Sprite spr in array)
        {
            sprites.Add(spr.name, spr);
        }

    }
	
	// Update is called once per frame
	void Update () {
        currentFramePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        tileUnderMouse = getTileAtWorldCoord(currentFramePosition);

        // Tile coordinates are integers because getTileAtWorldCoord floors the cursor position.
        hoverHighlight.transform.position = new Vector3(tileUnderMouse.X, tileUnderMouse.Y, -1);

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            actionMode = "Select";
            modeText.text = "Select";
        }

        MoveCamera();
        manageUnits();
        doBuilding();

        // Recorded after MoveCamera has moved the camera, so next frame's diff measures only
        // cursor motion, not the camera's own shift.
        lastFramePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }


    void MoveCamera()
    {
        if (Input.GetMouseButton(0) )
        {
            // Both positions are taken with the same camera, so the diff is the cursor's movement
            // in world units. Moving 0.5 right shifts the camera 0.5 left, keeping the grabbed
            // point under the cursor.
            Vector3 diff = lastFramePosition - currentFramePosition;
            Camera.main.transform.Translate(diff);
        }

        // The camera center is kept between camSize-1 and mapSize-camSize+1. Size 5.7 floors to 5,
        // so on a 100-wide map x stays within 4 to 96. z is pinned at -10.
        int camSize = Mathf.FloorToInt( Camera.main.orthographicSize );
        Camera.main.transform.position = new Vector3(
            Mathf.Clamp( Camera.main.transform.position.x, camSize-1, WorldController.getMapSize() - camSize + 1),
            Mathf.Clamp(Camera.main.transform.position.y, camSize-1, WorldController.getMapSize() - camSize + 1),
            Mathf.Clamp(Camera.main.transform.position.z, -10, -10));

        if (Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            Camera.main.orthographicSize += 1;
        }
        else if (Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            Camera.main.orthographicSize -= 1;
        }

        // Zoom is proportional to the current size: a scroll of 0.1 at size 10 shrinks it by 1.
        // The clamp to 5..30 also bounds the keypad steps.
        Camera.main.orthographicSize -= Camera.main.orthographicSize * Input.GetAxis("Mouse ScrollWheel");
        Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, 5f, 30f);
    }

    void manageUnits()
    {
        //if mouse has been clicked
        if (Input.GetMouseButtonDown(0))
        {
            //Add units
            if (actionMode == "BuildUnit")
            {
                // A unit costs 50 gold and can only be placed on grass.
                if (gameCtrl.getGold() >= 50 && tileUnderMouse.Type == Tile.TileTypes.Grass)
                {
                    unitctrl.addUnit(new Vector2(tileUnderMouse.X, tileUnderMouse.Y), 1);
                    gameCtrl.addGold(-50);
                }
            }

            //Select Action Mode
            else if (actionMode == "Select")
            {
                unitctrl.toggleUnitSelect(new Vector2(tileUnderMouse.X, tileUnderMouse.Y));
            }

            //Delete Action Mode
            else if (actionMode == "Delete")
            {
                // Selects the unit on the clicked tile and, if there is one, removes it and refunds
                // 20 gold.
                unitctrl.toggleUnitSelect(new Vector2(tileUnderMouse.X, tileUnderMouse.Y));
                if (unitctrl.getUnitObjectAt(tileUnderMouse.X, tileUnderMouse.Y) != null)
                {
                    // removeUnit takes no position, so it relies on the selection made by
                    // toggleUnitSelect just above.
                    unitctrl.removeUnit();
                    gameCtrl.addGold(20);
                }
            }
            else if(Input.GetMouseButtonDown(1))
            {
                unitctrl.moveUnitTo(tileUnderMouse.X, tileUnderMouse.Y);
            }
        }

        if (Input.GetMouseButtonDown(1))
        {
            // A right click calls moveUnitTo for the hovered tile in every mode.
            unitctrl.moveUnitTo(tileUnderMouse.X, tileUnderMouse.Y);
        }
        
        
    }

    void doBuilding()
    {
        //Build Mine Action Mode
        if (actionMode == "BuildMine" && Input.GetMouseButtonDown(0) && gameCtrl.getGold() >= 10 && tileUnderMouse.Type == Tile.TileTypes.Grass)
        {
            // Needs BuildMine mode, a left click, at least 10 gold and a grass tile; buildMine
            // then takes the 10.
            WorldController.Instance.instantiateMine(tileUnderMouse.X, tileUnderMouse.Y);
            gameCtrl.buildMine();
        }
    }

    Tile getTileAtWorldCoord(Vector3 coord)
    {
        // Flooring maps a world point to its tile: (3.7, -0.2) becomes (3, -1).
        int x = Mathf.FloorToInt(coord.x);
        int y = Mathf.FloorToInt(coord.y);

        return WorldController.Instance.world.getTileAt(x, y);
    }

    public void setMode_BuildUnit()
    {
        actionMode = "BuildUnit";
        modeText.text = "Unit";
    }

    public void setMode_BuildMine()
    {
        actionMode = "BuildMine";
        modeText.text = "Build";
    }

    public void setMode_Delete()
    {
        actionMode = "Delete";
        modeText.text = "Delete";
    }

    public void setMode_Select()
    {
        actionMode = "Select";
        modeText.text = "Select";
    }
}
