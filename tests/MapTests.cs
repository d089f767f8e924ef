/*
 * Checks the turn-based map scene end to end through the methods inherited from Play. The
 * constructor starts the "map" scene afresh for every test. Call and Do push string commands and
 * simulated input into it, and the assertions read back the text from Show, the Tiles grid, the
 * Units controller and the scene's objects. Gold, turn and mode appear as label lines such as
 * "GoldText: Gold: 10", so the tests compare substrings of that text rather than fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : Play {
    public MapTests() { Start("map"); }

    /// <summary>
    /// Picks the castle with the smallest Manhattan distance to cell (32, 32), the middle of the 65
    /// by 65 grid; First throws if the map holds no castle at all.
    /// </summary>
    private static Tile CastleNearCentre() {
        return Tiles.Cast<Tile>().Where(t => t.isCastle()).OrderBy(t => System.Math.Abs(t.X - 32) + System.Math.Abs(t.Y - 32)).First();
    }

    [Fact]
    public void Job01_NewWorldOnStart() {
        string screen = Show();
        Assert.Contains("TurnText: Turn: 0", screen);
        Assert.Contains("GoldText: Gold: 10", screen);
        Assert.Equal(65, Tiles.GetLength(0));
        Assert.Contains(Tiles.Cast<Tile>(), t => t.isCastle() && t.getGameObject().GetComponent<SpriteRenderer>().sprite.name == "terrain_0");
        // Every tile's region is keyed by its castle's coordinates, so looking up the tile at a
        // region vector must always land on a castle.
        Assert.All(Tiles.Cast<Tile>(), t => Assert.True(Tiles[(int)t.getRegion().x, (int)t.getRegion().y].isCastle()));
    }

    [Fact]
    public void Job02_RegenerateMapReplacesTiles() {
        // The tile object is fetched before regenerating so the test can see it was destroyed,
        // which makes it compare equal to null.
        GameObject old = GameObject.Find("tile_0_0");
        Call("GameController GameController regenMap");
        // Regenerating twice must still leave exactly one tile_0_0, so each pass removes the
        // previous tiles instead of piling them up.
        Call("GameController GameController regenMap");
        Assert.True(old == null);
        Assert.Single(Engine.Objects, g => g.name == "tile_0_0");
        Assert.Contains(Tiles.Cast<Tile>(), t => t.Type == Tile.TileTypes.Water);
        Assert.All(Tiles.Cast<Tile>(), t => Assert.True(Tiles[(int)t.getRegion().x, (int)t.getRegion().y].isCastle()));
        WorldController.Instance.regenerate(7);
        // A size argument of 7 gives 2^7 + 1 = 129 cells per side, matching 65 = 2^6 + 1 for the
        // default map, so the far corner is tile_128_128.
        Assert.Equal(129, Tiles.GetLength(0));
        Assert.Single(Engine.Objects, g => g.name == "tile_128_128");
    }

    [Fact]
    public void Job03_NextTurn() {
        Tile castle = CastleNearCentre();
        Units.addUnit(new Vector2(castle.X - 1, castle.Y), 1);
        Call("GameController MouseController setMode_BuildMine");
        // Starting from 10 gold, the mine at (33, 33) costs all 10, so the 5 seen after one turn
        // is that turn's income.
        Do("click 33 33");
        NextTurns(1);
        Assert.Contains("TurnText: Turn: 1", Show());
        Assert.Contains("GoldText: Gold: 5", Show());
        Call("GameController MouseController setMode_Select");
        // Selects the unit left of the castle and right-clicks the castle to send it there; after
        // the next turn the map is gone and an Armies object, as used by the skirmish tests, is
        // present.
        Do("click " + (castle.X - 1) + " " + castle.Y, "rclick " + castle.X + " " + castle.Y);
        NextTurns(1);
        Assert.NotNull(GameObject.Find("Armies"));
        Assert.Null(GameObject.Find("GameController"));
    }

    [Fact]
    public void Job03_NextTurnMovesUnitsOntoRowZeroAndFreesTheCellLeft() {
        // Row 0 is the map's edge, so this checks a move onto the boundary row and that the start
        // cell is free again afterwards.
        Units.addUnit(new Vector2(30, 1), 1);
        NextTurns(1);
        Do("click 30 1", "rclick 30 0");
        NextTurns(1);
        GameObject unit = Units.getUnitObjectAt(30, 0);
        Assert.NotNull(unit);
        // The moved unit must end at depth z = -2.
        Assert.Equal(-2, unit.transform.position.z);
        // Adding at the vacated (30, 1) must succeed, while adding at the occupied (30, 0) must
        // leave the existing unit in place rather than replace it.
        Units.addUnit(new Vector2(30, 1), 1);
        Units.addUnit(new Vector2(30, 0), 1);
        Assert.NotNull(Units.getUnitObjectAt(30, 1));
        Assert.Same(unit, Units.getUnitObjectAt(30, 0));
    }

    [Fact]
    public void Job04_CameraPansZoomsAndHoverFollowsTheMouse() {
        Do("drag 40 32 34 32");
        Assert.Contains("camera at 38.0, 32.0 size 5.0", Show());
        Do("key KeypadPlus");
        Assert.Contains("size 6.0", Show());
        // From size 6, a scroll of -0.5 must give size 9, three size units per half step outward;
        // the click moves the hover marker to the clicked cell without panning.
        Do("scroll -0.5", "click 30 31");
        Assert.Contains("camera at 38.0, 32.0 size 9.0; hover on 30, 31", Show());
    }

    [Fact]
    public void Job04_CameraKeepsItsSizeAndStaysInsideTheMap() {
        // Size 5 is the lower limit: scrolling inward by 0.9 and pressing KeypadMinus must both
        // leave it unchanged.
        Do("scroll 0.9");
        Assert.Contains("size 5.0", Show());
        // A 40-cell drag would go far past the edge, so the camera must stop at x = 61 instead.
        Do("drag 40 32 0 32");
        Assert.Contains("camera at 61.0, 32.0", Show());
        Do("key KeypadMinus");
        Assert.Contains("size 5.0", Show());
        // Size 30 is the upper limit, and with the wider view the camera must be pulled back to x
        // = 36 within one wait step to stay inside the map.
        Do("scroll -10", "wait 1");
        Assert.Contains("camera at 36.0, 32.0 size 30.0", Show());
    }

    [Fact]
    public void Job05_ActionModesSetTheirLabels() {
        Call("GameController MouseController setMode_BuildUnit");
        Assert.Contains("ModeText: Unit", Show());
        Call("GameController MouseController setMode_BuildMine");
        Assert.Contains("ModeText: Build", Show());
        Call("GameController MouseController setMode_Delete");
        Assert.Contains("ModeText: Delete", Show());
        Do("key Escape");
        Assert.Contains("ModeText: Select", Show());
        Call("GameController MouseController setMode_BuildUnit");
        Call("GameController MouseController setMode_Select");
        Assert.Contains("ModeText: Select", Show());
    }

    [Fact]
    public void Job06_BuildUnitForFiftyGold() {
        // Adding 40 to the starting 10 gives exactly the 50 a unit costs, so the label must drop
        // to 0.
        Call("GameController GameController addGold 40");
        Call("GameController MouseController setMode_BuildUnit");
        Do("click 33 33");
        Assert.NotNull(Units.getUnitObjectAt(33, 33));
        Assert.Contains("GoldText: Gold: 0", Show());
        // Cell reports a unit on the tile as 'u'.
        Assert.Equal('u', Cell(33, 33));
    }

    [Fact]
    public void Job06_Job10_BuildingNeedsGoldAndGrass() {
        // With only 10 gold the 50-gold unit must be refused.
        Call("GameController MouseController setMode_BuildUnit");
        Do("click 33 33");
        Assert.Null(Units.getUnitObjectAt(33, 33));
        Call("GameController GameController addGold 100");
        // Water and dirt tiles must refuse both units and mines even once gold is plentiful.
        Tiles[34, 34].Type = Tile.TileTypes.Water;
        Tiles[35, 35].Type = Tile.TileTypes.Dirt;
        Do("click 34 34", "click 35 35");
        Assert.Null(Units.getUnitObjectAt(34, 34));
        Assert.Null(Units.getUnitObjectAt(35, 35));
        Call("GameController MouseController setMode_BuildMine");
        Do("click 34 34", "click 35 35");
        Assert.Equal(0, WorldController.Instance.getNoOfMines());
        // 10 + 100 - 105 leaves 5 gold, below the 10 a mine costs, so the mine must be refused and
        // the gold left untouched.
        Call("GameController GameController addGold -105");
        Do("click 33 33");
        Assert.Equal(0, WorldController.Instance.getNoOfMines());
        Assert.Contains("GoldText: Gold: 5", Show());
    }

    [Fact]
    public void Job07_SelectUnit() {
        Units.addUnit(new Vector2(30, 30), 1);
        Units.addUnit(new Vector2(31, 30), 1);
        // Selection is exclusive: clicking another unit moves the selected sprite to it, and
        // clicking an empty cell clears it.
        Do("click 30 30");
        Assert.Equal("spear_Icon_Selected", SpriteAt(30, 30));
        Do("click 31 30");
        Assert.Equal("spear_Icon", SpriteAt(30, 30));
        Assert.Equal("spear_Icon_Selected", SpriteAt(31, 30));
        Do("click 32 30");
        Assert.Equal("spear_Icon", SpriteAt(31, 30));
    }

    [Fact]
    public void Job08_DeleteUnitRefundsTwenty() {
        Units.addUnit(new Vector2(30, 30), 1);
        GameObject unit = Units.getUnitObjectAt(30, 30);
        Call("GameController MouseController setMode_Delete");
        // Deleting refunds 20, raising the starting 10 to 30; a second click on the now empty cell
        // must change nothing.
        Do("click 30 30");
        Assert.Null(Units.getUnitObjectAt(30, 30));
        Assert.True(unit == null);
        Assert.Contains("GoldText: Gold: 30", Show());
        Do("click 30 30");
        Assert.Contains("GoldText: Gold: 30", Show());
    }

    [Fact]
    public void Job09_MoveUnitOneTileATurnAndNotIntoWater() {
        Units.addUnit(new Vector2(30, 30), 1);
        NextTurns(1);
        // The target is 3 steps away by Manhattan distance, so after two turns the unit is at
        // neither end and it arrives on the third.
        Do("click 30 30", "rclick 32 31");
        NextTurns(2);
        Assert.Null(Units.getUnitObjectAt(30, 30));
        Assert.Null(Units.getUnitObjectAt(32, 31));
        NextTurns(1);
        Assert.NotNull(Units.getUnitObjectAt(32, 31));
        // Turning the next cell to water must keep the unit where it is over the following two
        // turns.
        Tiles[33, 31].Type = Tile.TileTypes.Water;
        Do("rclick 33 31");
        NextTurns(2);
        Assert.NotNull(Units.getUnitObjectAt(32, 31));
    }

    [Fact]
    public void Job09_PathsGoAroundWaterOrNowhere() {
        // A water wall at x = 31 from y 28 to 36 forces a detour round one end: 5 cells along the
        // wall, 2 across, 5 back, 12 steps and so 13 tiles counting both ends.
        for (int y = 28; y <= 36; y++) Tiles[31, y].Type = Tile.TileTypes.Water;
        var path = pathFind.A(Tiles[30, 32], Tiles[32, 32], Tiles).ToList();
        Assert.Equal(Tiles[30, 32], path.First());
        Assert.Equal(Tiles[32, 32], path.Last());
        Assert.Equal(13, path.Count);
        Assert.All(path, t => Assert.NotEqual(Tile.TileTypes.Water, t.Type));
        // Every pair of consecutive tiles must be orthogonal neighbours, so no diagonal moves are
        // allowed.
        Assert.All(path.Zip(path.Skip(1)), p => Assert.Equal(1, System.Math.Abs(p.First.X - p.Second.X) + System.Math.Abs(p.First.Y - p.Second.Y)));
        // With the whole column under water the goal is unreachable, and the path must hold only
        // the start tile.
        for (int y = 0; y < 65; y++) Tiles[31, y].Type = Tile.TileTypes.Water;
        Assert.Equal(new[] { Tiles[30, 32] }, pathFind.A(Tiles[30, 32], Tiles[32, 32], Tiles));
    }

    [Fact]
    public void Job10_BuildMineForTenGold() {
        Call("GameController MouseController setMode_BuildMine");
        Do("click 33 33");
        Assert.Equal(1, WorldController.Instance.getNoOfMines());
        Assert.Contains("GoldText: Gold: 0", Show());
        Assert.Equal('M', Cell(33, 33));
    }

    [Fact]
    public void Job11_FactionTurnMovesItsUnitsAndMeetsThePlayers() {
        // The Faction object's UnitController acts as the opponent: one of its units shares the
        // player's cell (30, 31) and another is sent from (34, 30) toward (34, 32).
        UnitController ai = Find<UnitController>("Faction");
        Units.addUnit(new Vector2(30, 31), 1);
        ai.addUnit(new Vector2(30, 31), 1);
        ai.addUnit(new Vector2(34, 30), 1);
        ai.toggleUnitSelect(new Vector2(34, 30));
        ai.moveUnitTo(34, 32);
        Call("Faction faction nextTurn");
        Call("Faction faction nextTurn");
        // Two faction turns must leave the moved unit only one cell along, at (34, 31).
        Assert.NotNull(ai.getUnitObjectAt(34, 31));
        Assert.Equal(80, Units.currentHealth);
        // At 10 health the next faction turn must end the map, leaving no GameController.
        Units.currentHealth = 10;
        Call("Faction faction nextTurn");
        Assert.Null(GameObject.Find("GameController"));
    }
}
