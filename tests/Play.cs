using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as example/ builds it and feeds it the host's commands.</summary>
public abstract class Play {
    protected static string Do(params string[] commands) { return string.Concat(commands.Select(Host.Run)); }
    protected static string Call(string control) { return Do("call " + control); }
    protected static string Show() { return Host.Show(); }
    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    protected static void Start(string scene) { Host.Start(scene); }

    protected static Tile[,] Tiles { get { return WorldController.Instance.getTileMap(); } }
    protected static UnitController Units { get { return UnitController.Instance; } }

    protected static void NextTurns(int turns) {
        for (int i = 0; i < turns; i++) Call("GameController GameController nextTurn");
    }

    /// <summary>The character shown for a tile, with the camera where the map starts it.</summary>
    protected static char Cell(int x, int y) { return Show().Split('\n')[4 + 36 - y][x - 25]; }

    protected static string SpriteAt(int x, int y) {
        Sprite s = Units.getUnitObjectAt(x, y).GetComponent<SpriteRenderer>().sprite;
        return s == null ? null : s.name;
    }
}
