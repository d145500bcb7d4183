// Stand-in for the Unity engine, which no registry serves: the scene's objects, components and
// transforms, with only the members that the game, its start and its tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        public static void Destroy(GameObject obj, float t = 0) {
            Engine.Destroy(obj, t);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
            return original.Copy(parent, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object {
            return Engine.Live().OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object {
        internal bool awake;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() {
            List<T> found = gameObject.components.OfType<T>().ToList();
            foreach (Transform child in transform.children) {
                found.AddRange(child.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        internal Component Clone() {
            Component copy = (Component)MemberwiseClone();
            copy.awake = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component {
        public static void print(object message) {
            Console.WriteLine(message);
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene) {
            this.name = name;
            this.inScene = inScene;
            if (inScene) {
                Engine.objects.Add(this);
            }
            transform = AddComponent<Transform>();
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// As Unity's serializer does, null public List and array fields get an empty value.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                Type type = f.FieldType;
                if (f.GetValue(component) != null || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                if (type.IsArray) {
                    f.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                } else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                    f.SetValue(component, Activator.CreateInstance(type));
                }
            }
            Attach(component);
            return component;
        }

        public void SetActive(bool value) {
            bool wake = value && !activeSelf;
            activeSelf = value;
            if (wake && inScene) {
                foreach (Component c in components.ToArray()) {
                    Engine.Wake(c);
                }
            }
        }

        void Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && inScene) {
                Engine.Wake(component);
            }
        }

        /// <summary>
        /// Copies the object, its components' field values and its children into the scene. The copy
        /// starts inactive, so it wakes once it is whole.
        /// </summary>
        internal GameObject Copy(Transform parent, Vector3 position, Quaternion rotation) {
            GameObject copy = new GameObject(name) { tag = tag };
            copy.activeSelf = false;
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components) {
                if (c != transform) copy.Attach(c.Clone());
            }
            foreach (Transform child in transform.children) {
                child.gameObject.Copy(copy.transform, copy.transform.position + child.localPosition, child.rotation);
            }
            copy.SetActive(activeSelf);
            return copy;
        }
    }

    /// <summary>
    /// Keeps its position relative to its parent, so children follow the parent as it moves.
    /// </summary>
    public class Transform : Component {
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        Transform parentTransform;

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform Find(string name) {
            return children.Find(c => c.gameObject.name == name);
        }
    }
}
