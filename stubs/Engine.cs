// Stand-in for the Unity engine, not the engine: the frame loop, input, scenes, resources, time,
// randomness and logging as the scripts in src/ use them. No drawing, physics or sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

    /// <summary>The host's handle on the engine: runs frames and lists the scene's objects.</summary>
    public static class Engine {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        private static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every object in the scene, active or not.</summary>
        public static List<GameObject> Objects { get { return objects.ToList(); } }

        internal static IEnumerable<GameObject> Active() { return objects.Where(g => !g.destroyed && g.activeInHierarchy); }

        private static List<Component> Live() { return Active().SelectMany(g => g.components).ToList(); }

        /// <summary>Awake and OnEnable, Start, Update, OnGUI; then destruction and a scene load.</summary>
        public static void Frame() {
            for (bool again = true; again;) {
                again = false;
                foreach (Component c in Live().Where(c => !c.awoken)) {
                    c.awoken = again = true;
                    Send(c, "Awake");
                    Send(c, "OnEnable");
                }
            }
            foreach (Component c in Live().Where(c => !c.started)) {
                c.started = true;
                Send(c, "Start");
            }
            foreach (Component c in Live().Where(c => c.started)) Send(c, "Update");
            GUI.drawn.Clear();
            foreach (Component c in Live().Where(c => c.started)) Send(c, "OnGUI");
            Input.EndFrame();
            DestroyQueued();
            SceneManager.EndFrame();
        }

        /// <summary>Destroys every object, kept ones too, and clears the input.</summary>
        public static void Reset() {
            toDestroy.AddRange(objects);
            Input.EndFrame();
            Input.ReleaseAll();
            DestroyQueued();
        }

        private static void DestroyQueued() {
            foreach (GameObject g in toDestroy.ToList()) Remove(g);
            toDestroy.Clear();
        }

        internal static void Remove(GameObject root) {
            foreach (GameObject g in root.Tree().ToList()) {
                g.destroyed = true;
                g.components.ForEach(x => x.destroyed = true);
            }
            root.transform.parent = null;
            objects.RemoveAll(g => g.destroyed);
        }

        internal static void Send(Component c, string message) {
            if (c.destroyed) return;
            if (!messages.TryGetValue((c.GetType(), message), out MethodInfo m)) {
                m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                messages[(c.GetType(), message)] = m;
            }
            try {
                m?.Invoke(c, null);
            } catch (TargetInvocationException e) {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static Type TypeNamed(string name) {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }
    }

    public static class Input {
        public static Vector3 mousePosition;
        private static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        private static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>For the host: presses or releases a key (KeyCode name or key name) or mouse0..2.</summary>
        public static void SetButton(string name, bool pressed) {
            name = Key(name);
            if (pressed && held.Add(name)) down.Add(name);
            if (!pressed && held.Remove(name)) up.Add(name);
        }

        /// <summary>For the host: an axis value for this frame.</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }

        private static string Key(string name) {
            return (name.Length == 1 && char.IsDigit(name[0]) ? "Alpha" + name : name).ToLowerInvariant();
        }

        internal static void EndFrame() {
            down.Clear();
            up.Clear();
            axes.Clear();
        }

        internal static void ReleaseAll() { held.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(Key(key.ToString())); }
        public static bool GetKeyDown(string key) { return down.Contains(Key(key)); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(Key(key.ToString())); }
        public static bool GetMouseButton(int button) { return held.Contains("mouse" + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse" + button); }
        /// <summary>
        /// No smoothing here: the value set for the frame comes back at once, unlike Unity, whose
        /// GetAxis eases keyboard axes toward their target.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static float GetAxisRaw(string name) { return GetAxis(name); }
    }

    public enum KeyCode { Escape, KeypadPlus, KeypadMinus, F }

    public static class Random {
        /// <summary>
        /// Seeded with 0, so every run draws the same sequence, unlike Unity, which seeds
        /// differently at each start.
        /// </summary>
        private static System.Random generator = new System.Random(0);

        public struct State { }

        public static State state { get { return new State(); } }

        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>The max is left out.</summary>
        public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }
        /// <summary>
        /// This and value never return the max, unlike Unity's float versions, which include it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
        public static float value { get { return (float)generator.NextDouble(); } }
    }

    public static class Time {
        /// <summary>
        /// Fixed at 0.02 here, unlike Unity, where it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Screen {
        /// <summary>
        /// Always 800 by 600 here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 600; } }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to, Color color) { }
    }

    public static class Application {
        /// <summary>Raised by Quit; the host listens for it.</summary>
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting here; Unity also closes the player.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); }
    }

    public static class GUI {
        /// <summary>What was drawn this frame, for the host to show.</summary>
        public static List<(Rect rect, string text)> drawn = new List<(Rect, string)>();
        public static void Box(Rect rect, string text) { drawn.Add((rect, text)); }
    }

    /// <summary>Reads Resources/ beside the program: a .prefab lists one component type a line.</summary>
    public static class Resources {
        private static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) {
            string file = Path.Combine(Root, path + ".prefab");
            if (!prefabs.ContainsKey(path) && File.Exists(file)) {
                GameObject prefab = new GameObject(Path.GetFileName(path));
                Engine.objects.Remove(prefab);
                foreach (string line in File.ReadAllLines(file).Where(l => l.Trim() != "")) {
                    prefab.AddComponent(Engine.TypeNamed(line.Trim()));
                }
                prefabs[path] = prefab;
            }
            return prefabs.TryGetValue(path, out GameObject g) ? g : null;
        }

        /// <summary>A Sprite for each .png under the path, ordered by path.</summary>
        public static T[] LoadAll<T>(string path) where T : Object {
            return Directory.GetFiles(Path.Combine(Root, path), "*.png", SearchOption.AllDirectories)
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)(Object)new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        private static List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static int pending = -1;

        /// <summary>For the host: adds a scene builder, in build order.</summary>
        public static void Register(string name, Action build) { scenes.Add((name, build)); }

        public static void LoadScene(string name) { LoadScene(scenes.FindIndex(s => s.name == name)); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int index) {
            if (index < 0 || index >= scenes.Count) {
                Console.Error.WriteLine("Scene " + index + " is not in the build");
            } else {
                pending = index;
            }
        }

        internal static void EndFrame() {
            if (pending < 0) return;
            foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Engine.Remove(g);
            int index = pending;
            pending = -1;
            scenes[index].build();
        }
    }
}
