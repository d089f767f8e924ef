// Stand-in for the Unity engine, not the engine: the components that the scripts in src/ use,
// holding their state only. Nothing is drawn or played.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine {

    public class Camera : Behaviour {
        public bool orthographic;
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main {
            get {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera")) {
                    if (g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
                }
                return null;
            }
        }

        private float Scale { get { return 2 * orthographicSize / Screen.height; } }

        /// <summary>
        /// Both conversions use the orthographic scale even when orthographic is false, unlike
        /// Unity, where a perspective camera projects by depth and field of view.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Scale, c.y + (p.y - Screen.height / 2f) * Scale, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p) {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / Scale + Screen.width / 2f, (p.y - c.y) / Scale + Screen.height / 2f, p.z - c.z);
        }
    }

    public class Material {
        public Color color = Color.white;
    }

    /// <summary>Each renderer gets its own copy of its materials when they are first read.</summary>
    public class Renderer : Component {
        private Material[] shared = { new Material() };
        private bool own;

        public Material[] materials {
            get {
                if (!own) {
                    shared = Array.ConvertAll(shared, m => new Material { color = m.color });
                    own = true;
                }
                return shared;
            }
        }

        public Material material { get { return materials[0]; } }

        internal override void Cloned() { own = false; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;
    }

    public class Light : Behaviour {
        public Color color = Color.white;
    }

    public class TextMesh : Component {
        public string text;
    }

    /// <summary>Keeps the state it was last told to play.</summary>
    public class Animator : Behaviour {
        public string state { get; private set; }
        public void Play(string stateName) { state = stateName; }
        /// <summary>
        /// layer and normalizedTime are ignored here; Unity uses them to pick the layer and the
        /// starting point.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
    }

    public class AudioSource : Behaviour {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class AudioListener : Behaviour { }
}

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public string text;
    }
}

namespace UnityEngine.EventSystems {

    public class EventSystem : Behaviour {
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }

    public class PointerEventData { }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityStandardAssets.Characters.ThirdPerson {

    using UnityEngine;

    /// <summary>Turns toward the move and walks along it, no longer than 1, at a steady speed.</summary>
    public class ThirdPersonCharacter : MonoBehaviour {
        private const float speed = 2f;

        /// <summary>
        /// crouch and jump are ignored here, while the Standard Assets character uses them to
        /// crouch and jump.
        /// </summary>
        public void Move(Vector3 move, bool crouch, bool jump) {
            if (move.magnitude > 1) move = move.normalized;
            if (move.magnitude > 0) transform.rotation = Quaternion.LookRotation(move);
            transform.position += move * (speed * Time.deltaTime);
        }
    }
}
