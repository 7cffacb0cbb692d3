// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, MonoBehaviour,
// Transform, RectTransform): objects and their components kept in one scene in memory. Positions
// are plain values; a parent does not move its children.
using System.Collections.Generic;

namespace UnityEngine {

    public class Object {
        /// <summary>
        /// Every GameObject not yet destroyed, in the order they were made.
        /// </summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();

        public string name { get; set; }

        /// <summary>
        /// Copies a GameObject, or a component's GameObject, with its components and children, and
        /// returns the copy of what it was given.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)original;
            GameObject copy = source.Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return component != null ? copy.components[source.components.IndexOf(component)] : copy;
        }

        public static void Destroy(Object obj) {
            // Removal here is immediate, while Unity waits until the end of the frame; a component
            // passed in fails this cast, where Unity would remove just that component.
            GameObject gameObject = (GameObject)obj;
            gameObject.transform.SetParent(null, false);
            Remove(gameObject);
        }

        private static void Remove(GameObject gameObject) {
            scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children) {
                Remove(child.gameObject);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            List<T> found = new List<T>();
            // Inactive objects are included here, unlike Unity's parameterless FindObjectsOfType,
            // which skips them.
            foreach (GameObject gameObject in scene) {
                foreach (Component component in gameObject.components) {
                    if (component is T t) {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// A RectTransform among the components takes the place of the plain Transform.
        /// </summary>
        public GameObject(string name, params System.Type[] components) {
            this.name = name;
            scene.Add(this);
            foreach (System.Type type in components) {
                AddComponent(type);
            }
            if (transform == null) {
                AddComponent(typeof(Transform));
            }
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) {
            activeSelf = value;
        }

        public Component AddComponent(System.Type type) {
            return Add((Component)System.Activator.CreateInstance(type));
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>() where T : Component {
            foreach (Component component in components) {
                if (component is T t) {
                    return t;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children) {
                if (found == null) {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        private Component Add(Component component) {
            component.gameObject = this;
            components.Add(component);
            if (component is Transform t) {
                transform = t;
            }
            return component;
        }

        internal GameObject Copy() {
            GameObject copy = new GameObject(name);
            copy.components.Clear();
            foreach (Component component in components) {
                copy.Add(component.Copy());
            }
            foreach (Transform child in transform.children) {
                child.gameObject.Copy().transform.SetParent(copy.transform, false);
            }
            copy.activeSelf = activeSelf;
            return copy;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy() {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component {
        public static void print(object message) {
            Debug.Log(message);
        }
    }

    public class Transform : Component {
        internal List<Transform> children = new List<Transform>();
        private Transform parent;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public int childCount {
            get { return children.Count; }
        }

        public void SetParent(Transform parent, bool worldPositionStays) {
            if (this.parent != null) {
                this.parent.children.Remove(this);
            }
            this.parent = parent;
            if (parent != null) {
                parent.children.Add(this);
            }
        }

        public void Rotate(Vector3 eulers) {
            rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
        }

        internal override Component Copy() {
            Transform copy = (Transform)base.Copy();
            copy.parent = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta { get; set; }
    }
}
