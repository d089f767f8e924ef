// The host's part of the engine for the scripts in src/: builds the four scenes in build order,
// runs frames, and turns commands read from standard input into mouse, keys and UI clicks.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Static driver: its static constructor registers the scene builders, Main feeds each
/// standard-input line to Run, and every command advances the engine by whole frames through
/// Engine.Frame, so scripts only see input between frames.
/// </summary>
public static class Host {
    /// <summary>
    /// Set by the Application.quitting handler and cleared by Start; once it is true, Main stops
    /// reading and a wait command stops early.
    /// </summary>
    public static bool quit;

    /// <summary>
    /// Runs once, before Host is first used, so each builder is registered a single time. The
    /// registration order fixes the build indices: menu 0, map 1, miniGame_Skirmish 2, fight 3.
    /// Numeric scene arguments refer to these indices.
    /// </summary>
    static Host() {
        SceneManager.Register("menu", Menu);
        SceneManager.Register("map", Map);
        SceneManager.Register("miniGame_Skirmish", Skirmish);
        SceneManager.Register("fight", Fight);
        Application.quitting += () => quit = true;
    }

    public static void Main(string[] args) {
        // With no argument the scene is "0", which parses as build index 0, the menu.
        Start(args.Length > 0 ? args[0] : "0");
        // Stops at the end of input or after a quit; Run's results already end in newlines, so
        // Write adds none.
        for (string line; !quit && (line = Console.ReadLine()) != null;) {
            Console.Write(Run(line));
        }
    }

    /// <summary>Clears everything, loads a scene by name or build index and runs its first frame.</summary>
    public static void Start(string scene) {
        // Destroys every object, kept ones too, and releases held buttons, so a second Start
        // inherits no objects or input from the first.
        Engine.Reset();
        quit = false;
        // Both calls only queue the scene. A name that was never registered makes
        // LoadScene(string) pass index -1, which prints an error and loads nothing.
        if (int.TryParse(scene, out int index)) SceneManager.LoadScene(index);
        else SceneManager.LoadScene(scene);
        // The first frame has nothing to run and builds the queued scene at its end; the second
        // gives the new objects Awake, OnEnable, Start and a first Update.
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Runs one command; returns what it shows.</summary>
    public static string Run(string line) {
        // Splits on spaces only, and RemoveEmptyEntries drops the gaps that repeated spaces leave.
        // An empty or all-space line yields no words and reaches the "" case.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parses with the invariant culture, so "1.5" reads the same in every locale. A missing
        // argument throws IndexOutOfRangeException and a malformed one throws FormatException; Run
        // catches neither.
        Func<int, float> number = i => float.Parse(a[i], CultureInfo.InvariantCulture);
        switch (a.Length == 0 ? "" : a[0]) {
            case "":
                return "";
            case "click":
            case "rclick":
                string button = a[0] == "click" ? "mouse0" : "mouse1";
                // The pointer moves one frame before the press, so scripts that track it see the
                // new position before the button goes down.
                Input.mousePosition = Aim(number(1), number(2));
                Engine.Frame();
                Press(button);
                break;
            case "drag":
                Vector3 from = Aim(number(1), number(2)), to = Aim(number(3), number(4));
                Input.mousePosition = from;
                Engine.Frame();
                Input.SetButton("mouse0", true);
                Engine.Frame();
                // The fifth step lands on the end point. For a screen x from 0 to 100, the pointer
                // visits 20, 40, 60, 80 and 100 with the button held, one frame each.
                for (int i = 1; i <= 5; i++) {
                    Input.mousePosition = from + (to - from) * (i / 5f);
                    Engine.Frame();
                }
                Input.SetButton("mouse0", false);
                Engine.Frame();
                break;
            case "scroll":
                // Axis values are cleared at the end of every frame, so the scroll lasts exactly
                // one frame.
                Input.SetAxis("Mouse ScrollWheel", number(1));
                Engine.Frame();
                break;
            case "key":
                // The key name goes to Input as written; there a single digit such as 1 becomes
                // Alpha1, and names match without regard to case.
                Press(a[1]);
                break;
            case "axis":
                Input.SetAxis(a[1], number(2));
                Engine.Frame();
                break;
            case "call":
                Call(a);
                // The first frame lets scripts react to the call and ends with any scene load the
                // call requested; the second runs Awake, Start and Update on the objects that load
                // created.
                Engine.Frame();
                Engine.Frame();
                break;
            case "wait":
                // int.Parse throws on a missing or non-numeric count; a count of zero or less runs
                // no frame.
                for (int i = int.Parse(a[1]); i > 0 && !quit; i--) Engine.Frame();
                break;
            case "show":
                return Show();
            default:
                return "unknown command: " + a[0] + "\n";
        }
        return "";
    }

    /// <summary>The screen point over the middle of the tile at world x, y.</summary>
    private static Vector3 Aim(float x, float y) {
        // Tile x, y spans x to x+1, so the half offsets aim at its centre. With the map camera at
        // 32, 32, size 5, on an 800 by 600 screen, one unit is 60 pixels, so tile 32, 32 maps to
        // screen 430, 330.
        return Camera.main.WorldToScreenPoint(new Vector3(x + 0.5f, y + 0.5f, 0));
    }

    /// <summary>
    /// The press and the release fall in separate frames. GetKeyDown and GetMouseButtonDown are
    /// true only in the first frame and GetKeyUp only in the second; the button counts as held only
    /// during the first.
    /// </summary>
    private static void Press(string button) {
        Input.SetButton(button, true);
        Engine.Frame();
        Input.SetButton(button, false);
        Engine.Frame();
    }

    /// <summary>A UI control's click: the public method on that object's component, active or not.</summary>
    private static void Call(string[] a) {
        // Engine.Objects includes inactive objects, so a hidden control can still be clicked. When
        // names repeat, the first object in the list wins.
        GameObject target = Engine.Objects.FirstOrDefault(g => g.name == a[1]);
        Component c = target?.GetComponent(a[2]);
        // GetMethod(string) finds public methods only. A name with several overloads throws
        // AmbiguousMatchException, which is not caught here.
        MethodInfo m = c?.GetType().GetMethod(a[3]);
        // An unknown object, component or method all end here with the same message on standard
        // error; Run still runs its two frames afterwards.
        if (m == null) {
            Console.Error.WriteLine("no " + string.Join(" ", a.Skip(1).Take(3)));
            return;
        }
        // A PointerEventData parameter gets a new empty event. Every other parameter is converted
        // from the same fourth word, so "3" for an int parameter gives 3. If such a parameter
        // exists and no fourth word was given, IndexOutOfRangeException is thrown.
        object[] args = m.GetParameters().Select(p => p.ParameterType == typeof(PointerEventData)
            ? new PointerEventData() : Convert.ChangeType(a[4], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        try {
            // Invoke wraps anything thrown inside the method in TargetInvocationException; only
            // the inner exception is printed, and the command carries on.
            m.Invoke(c, args);
        } catch (TargetInvocationException e) {
            Console.Error.WriteLine(e.InnerException);
        }
    }

    /// <summary>The UI texts, the GUI boxes, the sounds and what the main camera sees.</summary>
    public static string Show() {
        // Sections come in a fixed order: active texts, selections, boxes and sounds, then either
        // the tile grid or the object list.
        StringBuilder s = new StringBuilder();
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy && g.GetComponent<Text>() != null)) {
            s.Append(g.name + ": " + g.GetComponent<Text>().text + "\n");
        }
        // EventSystem objects are not filtered by activity, so an inactive one still reports its
        // selection.
        foreach (EventSystem events in Engine.Objects.Select(g => g.GetComponent<EventSystem>()).Where(e => e != null && e.currentSelectedGameObject != null)) {
            s.Append("selected: " + events.currentSelectedGameObject.name + "\n");
        }
        // Frame clears GUI.drawn just before each OnGUI pass, so this lists only the boxes drawn
        // in the last frame.
        foreach (var box in GUI.drawn) {
            s.Append("box at " + box.rect.x + ", " + box.rect.y + ", " + box.rect.width.ToString("F0") + " wide: " + box.text + "\n");
        }
        // Covers active objects only; a source that was never played reports not playing.
        foreach (AudioSource audio in Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<AudioSource>()).Where(a => a != null)) {
            s.Append("sound " + audio.gameObject.name + (audio.isPlaying ? ": playing" : ": not playing") + "\n");
        }
        Camera cam = Camera.main;
        // An orthographic main camera means the tile map, and the grid replaces the camera line
        // and the object list.
        if (cam != null && cam.orthographic) {
            Tiles(cam, s);
            return s.ToString();
        }
        if (cam != null) s.Append("camera at " + cam.transform.position + "\n");
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy)) {
            Animator animator = g.GetComponent<Animator>();
            Renderer renderer = g.GetComponent<Renderer>();
            Light light = g.GetComponent<Light>();
            TextMesh mesh = g.GetComponent<TextMesh>();
            // Objects with none of these four components are left out, which keeps empty holders
            // and controller objects off the list.
            if (animator == null && renderer == null && light == null && mesh == null) continue;
            // Objects tagged Health also report their transform's z scale as the bar length, with
            // two decimals.
            s.Append(g.name + " at " + g.transform.position + " facing " + g.transform.forward
                + (animator != null ? " playing " + animator.state : "")
                + (renderer != null ? " colour " + renderer.material.color : "")
                + (light != null ? " light " + light.color : "")
                + (mesh != null ? " text " + mesh.text : "")
                + (g.CompareTag("Health") ? " bar length " + g.transform.localScale.z.ToString("F2") : "") + "\n");
        }
        return s.ToString();
    }

    /// <summary>A character a cell, from the sprite nearest the camera.</summary>
    private static void Tiles(Camera cam, StringBuilder s) {
        // h and w are the half height and half width of the view in world units; at size 5 on 800
        // by 600, w is 6.67.
        Vector3 c = cam.transform.position;
        float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
        // Sprites are binned by their rounded x and y. MathF.Round sends halves to the even
        // integer, so 2.5 lands in cell 2 and 3.5 in cell 4. In each cell the sprite with the
        // smallest z wins.
        var cells = Engine.Objects.Where(g => g.activeInHierarchy && g.GetComponent<SpriteRenderer>() != null)
            .GroupBy(g => ((int)MathF.Round(g.transform.position.x), (int)MathF.Round(g.transform.position.y)))
            .ToDictionary(k => k.Key, k => k.OrderBy(g => g.transform.position.z).First().GetComponent<SpriteRenderer>());
        // right is exclusive and top is the last row inside the view, so both drop the cell at the
        // ceiling. A camera at 32, 32 with h 5 and w 6.67 gives columns 25 to 38 and rows 36 down
        // to 27, a 14 by 10 grid.
        int left = (int)MathF.Floor(c.x - w), right = (int)MathF.Ceiling(c.x + w), top = (int)MathF.Ceiling(c.y + h) - 1, bottom = (int)MathF.Floor(c.y - h);
        // Map is the only scene built here with an orthographic camera, and the only one that
        // creates the HoverHighlight this lookup needs.
        Vector3 hover = GameObject.Find("HoverHighlight").transform.position;
        s.Append("camera at " + c.x.ToString("F1") + ", " + c.y.ToString("F1") + " size " + h.ToString("F1")
            + "; hover on " + hover.x + ", " + hover.y + "; x " + left + " to " + (right - 1) + ", y " + top + " down to " + bottom + "\n");
        // Rows run from high y to low, so y points up in the printout; a cell with no sprite
        // prints a space.
        for (int y = top; y >= bottom; y--) {
            for (int x = left; x < right; x++) {
                s.Append(cells.TryGetValue((x, y), out SpriteRenderer r) ? Symbol(r) : ' ');
            }
            s.Append('\n');
        }
        s.Append("legend: C castle, . grass, : dirt, ~ water, u unit, U selected unit, M mine\n");
    }

    private static char Symbol(SpriteRenderer r) {
        // A renderer without a sprite falls back to its object's name.
        string name = r.sprite != null ? r.sprite.name : r.gameObject.name;
        switch (name) {
            case "terrain_0": return 'C';
            case "terrain_1": return '.';
            case "terrain_2": return ':';
            case "terrain_5": return '~';
            case "spear_Icon_Selected": return 'U';
        }
        // Every other name gives u, including terrain sprites not listed above, unless it starts
        // with mine.
        return name.StartsWith("mine") ? 'M' : 'u';
    }

    /// <summary>
    /// With a parent, the object becomes a child and is active in the hierarchy only while the
    /// parent is; Skirmish relies on this to keep its soldier templates idle.
    /// </summary>
    private static GameObject New(string name, GameObject parent = null) {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>
    /// Camera.main searches for the MainCamera tag, and both Aim and Show reach the camera through
    /// it.
    /// </summary>
    private static Camera MainCamera(float x, float y, float z) {
        GameObject g = New("Main Camera");
        g.tag = "MainCamera";
        g.transform.position = new Vector3(x, y, z);
        return g.AddComponent<Camera>();
    }

    /// <summary>
    /// Each label is its own object named after the control; Show prints that name and the call
    /// command looks it up.
    /// </summary>
    private static Text Label(string name, string text, GameObject parent = null) {
        Text t = New(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Play, Build and Quit sit under StartMenu and the second Quit under BuildMenu. MenuManager
    /// holds both menus, and SelectOnInput gets the EventSystem with Play as the object to select.
    /// </summary>
    private static void Menu() {
        MainCamera(0, 1, -10);
        GameObject start = New("StartMenu"), build = New("BuildMenu");
        MenuManager menus = New("MenuManager").AddComponent<MenuManager>();
        menus.startMenu = start;
        menus.buildMenu = build;
        GameObject play = Label("Play", "Play", start).gameObject;
        play.AddComponent<LoadSceneOnClick>();
        Label("Build", "Build", start);
        Label("Quit", "Quit", start).gameObject.AddComponent<QuitOnClick>();
        Label("BuildQuit", "Quit", build).gameObject.AddComponent<ApplicationManager>();
        SelectOnInput select = start.AddComponent<SelectOnInput>();
        select.eventSystem = New("EventSystem").AddComponent<EventSystem>();
        select.selectedObject = play;
        GameObject music = New("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicController>();
        GameObject cube = New("Cube");
        cube.AddComponent<Renderer>();
        cube.AddComponent<ChangeColor>();
        GameObject light = New("Light");
        light.AddComponent<Light>();
        light.AddComponent<ChangeColor>();
        Label("Panel", "Panel").gameObject.AddComponent<ActiveStateToggler>();
    }

    private static void Map() {
        // An orthographic camera at 32, 32 with the default size 5 is what makes Show draw the
        // tile grid for this scene.
        MainCamera(32, 32, -10).orthographic = true;
        GameObject gc = New("GameController");
        GameController game = gc.AddComponent<GameController>();
        // GameController and MouseController share this UnitController; the Faction object below
        // gets a separate one.
        UnitController units = gc.AddComponent<UnitController>();
        MouseController mouse = gc.AddComponent<MouseController>();
        game.unitCtrl = units;
        game.turnText = Label("TurnText", "");
        game.goldText = Label("GoldText", "");
        mouse.gameCtrl = game;
        mouse.unitctrl = units;
        mouse.modeText = Label("ModeText", "Select");
        // An empty object; Tiles reads only its position for the hover line.
        mouse.hoverHighlight = New("HoverHighlight");
        GameObject ai = New("Faction");
        faction enemy = ai.AddComponent<faction>();
        enemy.unitCtrl = ai.AddComponent<UnitController>();
    }

    /// <summary>
    /// Each soldier template lives under the Prefabs holder and is handed to one army's
    /// instantiateArmy as its prefab; the two armies stand at x -3 and 3.
    /// </summary>
    private static void Skirmish() {
        MainCamera(0, 3, -8);
        GameObject prefabs = New("Prefabs");
        // Deactivated before the templates are added beneath it, so Engine, which runs only
        // components on active objects, never wakes or updates them, and Show skips them.
        prefabs.SetActive(false);
        Army("PlayerArmy", -3, Soldier("PlayerSoldier", "Player", prefabs));
        Army("EnemyArmy", 3, Soldier("EnemySoldier", "Enemy", prefabs));
        GameObject armies = New("Armies");
        armies.AddComponent<ArmyAttack>();
        armies.AddComponent<ArmyRetreat>();
        GameObject preview = New("Preview");
        preview.transform.position = new Vector3(0, 0, 4);
        preview.AddComponent<Animator>();
        preview.AddComponent<testAnimController>();
    }

    /// <summary>soldier (UnitStats) > label (TextMesh), model (Animator) > mesh, bar > health.</summary>
    private static GameObject Soldier(string name, string tag, GameObject holder) {
        GameObject soldier = New(name, holder);
        soldier.tag = tag;
        soldier.AddComponent<UnitStats>();
        GameObject label = New("Label", soldier);
        label.transform.position = new Vector3(0, -0.5f, 0);
        label.AddComponent<TextMesh>();
        GameObject model = New("Model", soldier);
        // A 90 degree turn about y moves the model's forward from +z to +x.
        model.transform.rotation = Quaternion.Euler(0, 90, 0);
        model.AddComponent<Animator>();
        model.AddComponent<UnitAnimController>();
        // Only Enemy soldiers get facePlayer.
        if (tag == "Enemy") model.AddComponent<facePlayer>();
        New("Mesh", model).AddComponent<Renderer>();
        // The Health child sits under a HealthBar object; its Health tag is what makes Show print
        // its z scale as the bar length.
        GameObject health = New("Health", New("HealthBar", soldier));
        health.tag = "Health";
        health.AddComponent<Renderer>();
        return soldier;
    }

    private static void Army(string name, float x, GameObject prefab) {
        GameObject army = New(name);
        army.transform.position = new Vector3(x, 0, 0);
        army.AddComponent<instantiateArmy>().prefab = prefab;
    }

    /// <summary>
    /// The player stands at the origin and the enemy at z 8, turned 180 degrees about y, so the two
    /// face each other along z. Each side's attack script gets the other as its target.
    /// </summary>
    private static void Fight() {
        GameObject player = New("Player");
        player.tag = "Player";
        player.AddComponent<Renderer>();
        player.AddComponent<PlayerHealth>();
        GameObject enemy = New("Enemy");
        enemy.transform.position = new Vector3(0, 0, 8);
        enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
        enemy.AddComponent<Renderer>();
        EnemyAI ai = enemy.AddComponent<EnemyAI>();
        ai.moveSpeed = 2;
        ai.rotSpeed = 5;
        ai.target = player.transform;
        enemy.AddComponent<EnemyAttack>().target = player;
        enemy.AddComponent<EnemyHealth>();
        player.AddComponent<PlayerAttack>().target = enemy;
        // Enemy2, at 8, 0, 8, targets the player, but PlayerAttack's target stays the first enemy.
        GameObject second = New("Enemy2");
        second.transform.position = new Vector3(8, 0, 8);
        second.AddComponent<Renderer>();
        second.AddComponent<EnemyAI_Ammended>().target = player.transform;
        second.AddComponent<ThirdPersonCharacter>();
        MainCamera(0, 0, -4).gameObject.AddComponent<FollowTarget>().charPos = player.transform;
    }
}
