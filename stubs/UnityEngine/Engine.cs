// Stand-in for UnityEngine: the engine itself, a frame loop that the host steps at a fixed time step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's handle on the engine: objects, frames, scenes and settings.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, bool>> pendingLevels = new List<KeyValuePair<string, bool>>();
        const int PlaceholderDepth = 3;

        /// <summary>Builds scene <c>name</c>'s root objects; set by the host.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Host API: builds the prefab at a Resources path from the project's prefab data (null: a blank prefab).</summary>
        public static Func<string, GameObject> PrefabBuilder;

        /// <summary>Host API: the root of a prefab that the host builds; its objects do not run.</summary>
        public static GameObject NewPrefab(string name) { return new GameObject(name, true); }

        /// <summary>Host API: an object of the scene data that the host builds; as a placeholder, it carries the engine and library components that code asks for.</summary>
        public static GameObject NewBlank(string name) { return new GameObject(name) { placeholder = true }; }

        /// <summary>Host name (as in the code's URLs) to "127.0.0.1:port".</summary>
        public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>();

        /// <summary>The folder of persistentDataPath and PlayerPrefs.</summary>
        public static string DataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "MonsterDash");

        /// <summary>The folder that Resources.Load reads text assets from.</summary>
        public static string ResourcesFolder;

        public static string DeviceUniqueIdentifier = "device-0";

        public static readonly List<string> OpenedUrls = new List<string>();

        public static IEnumerable<GameObject> AllObjects { get { return Objects.Where(g => !g.destroyed); } }

        public static IEnumerable<GameObject> RootObjects { get { return AllObjects.Where(g => g.transform.parent == null && !g.isPrefab); } }

        /// <summary>Runs one frame of <c>deltaTime</c> seconds.</summary>
        public static void Step(float deltaTime)
        {
            WWW.WaitPending();
            Time.deltaTime = deltaTime;
            Time.unscaledDeltaTime = deltaTime;
            Time.time += deltaTime * Time.timeScale;
            Time.realtimeSinceStartup += deltaTime;
            Time.frameCount++;
            foreach (Behaviour b in Live()) StartIfNeeded(b);
            foreach (Behaviour b in Live()) if (b.started) Call(b, "Update");
            RunCoroutines();
            RunInvokes();
            foreach (Behaviour b in Live()) if (b.started) Call(b, "LateUpdate");
            EndOfFrame();
        }

        /// <summary>Loads the first scene, as the player does at its start.</summary>
        public static void LoadFirstLevel(string name)
        {
            Application.loadedLevelName = name;
            if (SceneBuilder != null) SceneBuilder(name);
        }

        static List<Behaviour> Live()
        {
            return Objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components)
                .OfType<Behaviour>().Where(b => !b.destroyed && b.enabled).ToList();
        }

        static void StartIfNeeded(Behaviour b)
        {
            if (b.started || b.destroyed || !b.isActiveAndEnabled) return;
            b.started = true;
            IEnumerator routine = Call(b, "Start") as IEnumerator;
            if (routine != null) StartCoroutine((MonoBehaviour)b, routine, null);
        }

        static void EndOfFrame()
        {
            foreach (Coroutine c in coroutines.Where(c => c.waitEndOfFrame).ToList()) { c.waitEndOfFrame = false; Advance(c); }
            foreach (var pair in pendingDestroy.ToList())
                if (pair.Value <= Time.time) { pendingDestroy.Remove(pair); DestroyNow(pair.Key); }
            while (pendingLevels.Count > 0)
            {
                var level = pendingLevels[0];
                pendingLevels.RemoveAt(0);
                if (!level.Value)
                {
                    foreach (GameObject root in RootObjects.Where(g => !g.dontDestroyOnLoad).ToList()) DestroyNow(root);
                    Application.loadedLevelName = level.Key;
                }
                if (SceneBuilder != null) SceneBuilder(level.Key);
            }
            Objects.RemoveAll(g => g.destroyed);
        }

        /// <summary>Loads at the frame's end; a full load replaces the loads asked before it in the frame.</summary>
        internal static void LoadLevel(string name, bool additive)
        {
            if (!additive) pendingLevels.Clear();
            pendingLevels.Add(new KeyValuePair<string, bool>(name, additive));
        }

        internal static void Register(GameObject go) { Objects.Add(go); }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform) && go.transform != null) return go.transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (c is Transform) { go.transform = (Transform)c; return c; }
            FillPlaceholders(c, PlaceholderDepth);
            if (go.activeInHierarchy) Awake(c);
            return c;
        }

        static void Awake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.awoken || c.destroyed) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        /// <summary>
        /// As Unity's serializer leaves no scene-set string, array or list null: "" and empty ones; a list or array of
        /// art (textures, clips, sprites, materials) holds one blank asset. True when the field is one of these.
        /// </summary>
        static bool SerializedValue(Component c, FieldInfo f)
        {
            Type ft = f.FieldType;
            Type element = ft.IsArray ? ft.GetElementType()
                : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            if (ft != typeof(string) && element == null) return false;
            if (!ReferenceEquals(f.GetValue(c), null)) return true;
            if (ft == typeof(string)) { f.SetValue(c, ""); return true; }
            bool art = typeof(Texture).IsAssignableFrom(element) || typeof(AudioClip).IsAssignableFrom(element)
                || typeof(Sprite).IsAssignableFrom(element) || typeof(Material).IsAssignableFrom(element);
            var items = art ? new[] { Resources.Load("", element) } : new Object[0];
            if (ft.IsArray)
            {
                Array array = Array.CreateInstance(element, items.Length);
                Array.Copy(items, array, items.Length);
                f.SetValue(c, array);
            }
            else
            {
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(ft);
                foreach (Object item in items) list.Add(item);
                f.SetValue(c, list);
            }
            return true;
        }

        /// <summary>Gives each null scene-set field (GameObject, Transform, Component) a blank child carrying that component.</summary>
        static void FillPlaceholders(Component c, int depth)
        {
            if (depth <= 0 || !(c is Behaviour)) return;
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null || f.GetCustomAttribute<HideInInspector>() != null) continue;
                    Type ft = f.FieldType;
                    if (SerializedValue(c, f)) continue;
                    if (ft == typeof(Object)) ft = typeof(GameObject);
                    if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) continue;
                    if (ft.IsAbstract || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)) continue;
                    if (!ReferenceEquals(f.GetValue(c), null)) continue;
                    GameObject child = new GameObject(f.Name) { placeholder = true };
                    child.transform.SetParent(c.transform, false);
                    child.SetActiveQuiet(false);
                    if (ft == typeof(GameObject)) f.SetValue(c, child);
                    else if (ft == typeof(Transform)) f.SetValue(c, child.transform);
                    else
                    {
                        Component placed = (Component)Activator.CreateInstance(ft, true);
                        placed.gameObject = child;
                        child.components.Add(placed);
                        f.SetValue(c, placed);
                        FillPlaceholders(placed, depth - 1);
                    }
                    child.SetActive(true);
                }
            }
        }

        internal static void Enable(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.destroyed) continue;
                if (!b.awoken) Awake(b);
                else if (b.enabled) Call(b, "OnEnable");
            }
        }

        internal static void Disable(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken && b.enabled && !b.destroyed) Call(b, "OnDisable");
            }
            coroutines.RemoveAll(co => co.owner.gameObject == go);
        }

        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            if (wasActive == go.activeInHierarchy) return;
            foreach (GameObject g in go.ActiveTree().ToList())
                if (wasActive) Disable(g); else Enable(g);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            Component comp = obj as Component;
            if (comp is Transform) obj = comp.gameObject;
            else if (comp != null)
            {
                Behaviour b = comp as Behaviour;
                if (b != null && b.awoken && b.enabled && comp.gameObject.activeInHierarchy) Call(b, "OnDisable");
                if (b != null && b.awoken) Call(b, "OnDestroy");
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                Forget(comp);
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null) { obj.destroyed = true; return; }
            List<GameObject> all = go.Hierarchy().ToList();
            if (go.activeInHierarchy) foreach (GameObject g in all.Where(g => g.activeInHierarchy).ToList()) Disable(g);
            foreach (GameObject g in all)
                foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.awoken).ToList()) Call(b, "OnDestroy");
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components) { c.destroyed = true; Forget(c); }
            }
        }

        static void Forget(Component c)
        {
            coroutines.RemoveAll(co => co.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        // ----- Instantiate

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return (Object)Activator.CreateInstance(original.GetType(), true);
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            foreach (var pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            if (copy.activeInHierarchy)
                foreach (GameObject g in copy.Hierarchy().Where(g => g.activeInHierarchy).ToList())
                    foreach (Component c in g.components.ToList()) Awake(c);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.SetActiveQuiet(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.placeholder = source.placeholder;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            copy.SetActiveQuiet(source.activeSelf);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Behaviour) && f.Name != "isEnabled") continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value != null && map.TryGetValue(value, out mapped)) return mapped;
            Array array = value as Array;
            if (array != null && array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // serialized lists and [Serializable] classes (an NGUI EventDelegate) are copied, their references remapped
            Type type = value == null ? null : value.GetType();
            if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (object item in (System.Collections.IList)value) copy.Add(Remap(item, map));
                return copy;
            }
            if (type != null && type.IsClass && type.IsSerializable && !(value is Object) && type != typeof(string) && !type.IsArray)
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        // ----- Messages

        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            if (!methodCache.TryGetValue(key, out found))
            {
                found = new MethodInfo[0];
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
                methodCache[key] = found;
            }
            return found;
        }

        /// <summary>Calls <c>name</c> on <c>target</c> with no argument, or with <c>value</c> where it takes one.</summary>
        internal static object Invoke(Component target, string name, object value)
        {
            MethodInfo[] methods = Methods(target.GetType(), name);
            MethodInfo m = methods.FirstOrDefault(x => x.GetParameters().Length == 1 && (value == null
                    ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                ?? methods.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static object Call(Behaviour target, string name) { return Invoke(target, name, null); }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            if (!go.activeInHierarchy) return false;
            foreach (Component c in go.components.Where(c => c is MonoBehaviour).ToList())
            {
                if (c.destroyed || Methods(c.GetType(), name).Length == 0) continue;
                received = true;
                Invoke(c, name, value);
            }
            return received;
        }

        // ----- Coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine(owner, routine, methodName);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && match(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && coroutines.Contains(c) && !c.waitEndOfFrame && c.Ready()) Advance(c);
        }

        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; c.stack.Clear(); }
                if (!more) { c.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator) { c.stack.Push((IEnumerator)current); continue; }
                c.wait = current;
                c.waitEndOfFrame = current is WaitForEndOfFrame;
                c.resumeAt = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0f;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string name;
            public float at;
            public float repeat;
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, name = name, at = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name) { invokes.RemoveAll(i => i.owner == owner && (name == null || i.name == name)); }

        internal static bool IsInvoking(MonoBehaviour owner, string name) { return invokes.Any(i => i.owner == owner && (name == null || i.name == name)); }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToList())
            {
                if (i.at > Time.time + 1e-6f || !invokes.Contains(i)) continue;
                if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
                if (i.owner.isActiveAndEnabled) Invoke(i.owner, i.name, null);
            }
        }
    }
}
