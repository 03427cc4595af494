// Stand-in for UnityEngine: GameObject, its components, activity and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        internal bool isPrefab;
        bool selfActive = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, null) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.Register(this);
            AddComponent(typeof(Transform));
            if (components != null) foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool prefab) : this(name) { isPrefab = prefab; placeholder = prefab; }

        public Transform transform { get; internal set; }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when the tag is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !selfActive || isPrefab) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        bool RootIsPrefab() { return transform.root.gameObject.isPrefab; }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Only a MeshFilter and a MeshRenderer are added, with no collider. Unity's primitives
            // also get a collider that fits their shape.
            return new GameObject(type.ToString(), typeof(MeshFilter), typeof(MeshRenderer));
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool parentActive = transform.parent == null ? !RootIsPrefab() : transform.parent.gameObject.activeInHierarchy;
            List<GameObject> changed = parentActive ? ActiveTree().ToList() : new List<GameObject>();
            if (!value) foreach (GameObject g in changed) Engine.Disable(g);
            selfActive = value;
            if (value) foreach (GameObject g in changed) Engine.Enable(g);
        }

        internal void SetActiveQuiet(bool value) { selfActive = value; }

        internal IEnumerable<GameObject> ActiveTree()
        {
            yield return this;
            // a prefab kept under a scene object (the scene's data) is no part of its tree: Unity wakes no prefab
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf && !child.gameObject.isPrefab)
                    foreach (GameObject g in child.gameObject.ActiveTree()) yield return g;
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Hierarchy()) yield return g;
        }

        public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>A blank placeholder for scene or prefab data: it carries each engine or library component that code asks it for.</summary>
        internal bool placeholder;

        public Component GetComponent(Type type)
        {
            Component found = components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
            // Unity's GetComponent never adds a component. Here, a placeholder that lacks a
            // concrete engine component gains one on the first request, so the call returns it and
            // later GetComponents calls also see it.
            if (found == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Component)
                && type != typeof(Behaviour) && type != typeof(MonoBehaviour) && type.Assembly == typeof(GameObject).Assembly) found = AddComponent(type);
            return found;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }

        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault() ?? (placeholder ? GetComponent(type) : null);
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Hierarchy().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public T GetComponentInParent<T>()
        {
            // The walk ignores whether each object is active, while Unity's GetComponentInParent
            // returns components on active objects only.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !c.Equals(null)) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject g in Hierarchy().Where(g => g.activeInHierarchy).ToList()) received |= Engine.Send(g, methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent) received |= Engine.Send(t.gameObject, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessageUpwards " + methodName + " has no receiver! (" + name + ")");
        }

        public static GameObject Find(string name)
        {
            // A leading '/' is dropped, so "/Name" also matches an object that is not a root,
            // unlike Unity, where a leading '/' limits the search to root objects.
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5,
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }
}
