// Stand-in for the Unity engine, not the engine: objects, components and transforms as the
// scripts in src/ use them. No drawing, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

    public class Object {
        public string name;
        internal bool destroyed;

        /// <summary>A destroyed object compares equal to null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b) {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        /// <summary>Copies the object, its components' field values and its children into the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = original.Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.rotation = rotation;
            copy.transform.position = position;
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) { Engine.toDestroy.Add((GameObject)o); }

        /// <summary>
        /// Only a GameObject is accepted here, and a component throws an invalid cast, unlike
        /// Unity, which keeps the component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) {
            List<GameObject> tree = Tree().ToList();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            active = value;
            for (int i = 0; i < tree.Count; i++) {
                if (before[i] != tree[i].activeInHierarchy) {
                    foreach (Component c in tree[i].components.Where(c => c.awoken).ToList()) {
                        Engine.Send(c, value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        internal IEnumerable<GameObject> Tree() {
            yield return this;
            foreach (Transform child in transform.children.ToList()) {
                foreach (GameObject g in child.gameObject.Tree()) yield return g;
            }
        }

        /// <summary>A type with no parameterless constructor is made without running any constructor.</summary>
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type) {
            bool plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null;
            Component c = (Component)(plain ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type));
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        /// <summary>
        /// Inactive objects in the tree are searched too, unlike Unity, whose default overload
        /// skips components on inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component { return Tree().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null); }
        public bool CompareTag(string t) { return tag == t; }

        public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(g => g.name == name); }
        /// <summary>
        /// A tag that is not defined gives null here, or an empty array below, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Active().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(g => g.tag == tag).ToArray(); }

        internal GameObject Copy() {
            GameObject g = new GameObject(name) { tag = tag, active = active };
            g.transform.position = transform.position;
            g.transform.rotation = transform.rotation;
            g.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => !(c is Transform))) {
                Component n = g.AddComponent(c.GetType());
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
                    // Every instance field is copied, private and non-serialized ones too, and
                    // reference-type values such as lists end up shared with the original, unlike
                    // Unity, which copies only serialized fields and gives the clone its own
                    // collections.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        f.SetValue(n, f.GetValue(c));
                    }
                }
                n.Cloned();
            }
            foreach (Transform child in transform.children) {
                child.gameObject.Copy().transform.parent = g.transform;
            }
            return g;
        }
    }

    public class Component : Object {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    /// <summary>World positions; a child moves with its parent's position, not its rotation.</summary>
    public class Transform : Component, IEnumerable {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 worldPosition;

        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position {
            get { return worldPosition; }
            set {
                Vector3 move = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) child.position += move;
            }
        }

        public Transform parent {
            get { return parentTransform; }
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 v) { position += rotation * v; }
        public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
