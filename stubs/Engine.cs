// Stand-in for the Unity engine's core (UnityEngine): objects, the hierarchy, components, the frame
// loop, coroutines, messages, Instantiate/Destroy and scene loading. It draws nothing; a host
// program registers the scenes and prefabs, feeds input and calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: scenes, prefabs, frames and the game's log.</summary>
    public static class Engine
    {
        public static float Step = 1f / 30f;
        public static Action<string> Log = Console.WriteLine;
        public static bool Quitting;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        internal static readonly List<Object> ToDestroy = new List<Object>();
        internal static int Building;
        static string pendingScene;

        public static void RegisterScene(string name, Action build) { Scenes[name] = build; }

        /// <summary>Builds a prefab outside the scene: build fills the given root object.</summary>
        public static GameObject RegisterPrefab(string path, Action<GameObject> build)
        {
            Building++;
            var root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            Prefabs[path] = root;
            build(root);
            foreach (var t in root.transform.GetComponentsInChildren<Transform>(true))
            {
                Objects.Remove(t.gameObject);
                t.gameObject.IsAsset = true;
            }
            Building--;
            return root;
        }

        internal static void RequestLoad(string scene) { pendingScene = scene; }

        public static void LoadScene(string scene)
        {
            // An unknown scene throws here, while Unity's own scene loading logs an error and
            // carries on.
            if (!Scenes.TryGetValue(scene, out var build)) throw new ArgumentException("no scene " + scene);
            foreach (var go in Objects.ToList())
                if (go.transform.parent == null && !go.Persistent) go.DestroyNow();
            Objects.RemoveAll(o => o.IsDestroyed);
            Application.loadedLevelName = Scenes.Keys.First(k => string.Equals(k, scene, StringComparison.OrdinalIgnoreCase));
            Log("scene: " + Application.loadedLevelName);
            int first = Objects.Count;
            Building++;
            build();
            Building--;
            foreach (var go in Objects.Skip(first).Where(o => o.transform.parent == null).ToList()) go.AwakeAll();
        }

        /// <summary>Runs one frame: Start for new scripts, Update, coroutines, then the frame's
        /// destroys and a requested scene load.</summary>
        public static void Frame()
        {
            Time.deltaTime = Step;
            Time.time += Step;
            Input.BeginFrame();
            foreach (var mb in Behaviours()) if (!mb.started) { mb.started = true; mb.Invoke("Start"); }
            Input.DispatchMouse();
            foreach (var mb in Behaviours()) if (mb.started && !mb.IsDestroyed) mb.Invoke("Update");
            // Coroutines advance only for enabled scripts on active objects and resume when
            // reactivated. Unity keeps running a disabled script's coroutines and stops, rather
            // than pauses, those of a deactivated object.
            foreach (var mb in Behaviours()) mb.RunCoroutines();
            EndFrame();
            Input.EndFrame();
        }

        internal static void EndFrame()
        {
            while (ToDestroy.Count > 0)
            {
                var list = ToDestroy.ToList();
                ToDestroy.Clear();
                foreach (var o in list) o.DestroyNow();
            }
            Objects.RemoveAll(o => o.IsDestroyed);
            if (Quitting) return;
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        /// <summary>Sends the app to the background, as the home button does.</summary>
        public static void Pause()
        {
            foreach (var mb in Behaviours()) mb.Invoke("OnApplicationPause", true);
        }

        /// <summary>Ends the game as closing the app would: OnApplicationQuit, then the prefs saved.</summary>
        public static void Quit()
        {
            foreach (var mb in Behaviours()) mb.Invoke("OnApplicationQuit");
            PlayerPrefs.Save();
            Quitting = true;
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            return Objects.Where(o => !o.IsDestroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>().Where(c => c.enabled && c.awoken)).ToList();
        }
    }

    public class Object
    {
        internal bool IsDestroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.IsDestroyed, bn = ReferenceEquals(b, null) || b.IsDestroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        internal virtual void DestroyNow() { IsDestroyed = true; }

        public static Object Instantiate(Object original) { return Cloner.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }
        /// <summary>
        /// The rotation argument is ignored and the copy keeps the original's rotation, unlike
        /// Unity, which applies it.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var o = Cloner.Clone(original);
            OwnerOf(o).transform.position = position;
            return o;
        }
        public static void Destroy(Object o) { if (!ReferenceEquals(o, null)) Engine.ToDestroy.Add(o); }
        public static void DontDestroyOnLoad(Object o) { OwnerOf(o).transform.root.gameObject.Persistent = true; }

        /// <summary>The object itself, or the object a component is on.</summary>
        internal static GameObject OwnerOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }
        public static Object FindObjectOfType(Type type)
        {
            return Engine.Objects.Where(g => !g.IsDestroyed && g.activeInHierarchy).SelectMany(g => g.components)
                .FirstOrDefault(c => type.IsInstanceOfType(c));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool IsAsset, Persistent;
        bool active = true;
        string objName;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            objName = name;
            components.Add(new RectTransform { gameObject = this });
            Engine.Objects.Add(this);
        }

        public override string name { get { return objName; } set { objName = value; } }
        public string tag = "Untagged";
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            // Activating only runs Awake for scripts that have not yet awoken. Unity would also
            // call OnEnable here, and OnDisable on deactivation, which this stub never sends.
            if (value && !IsAsset && Engine.Building == 0) AwakeAll();
        }

        internal void AwakeAll()
        {
            foreach (var t in transform.GetComponentsInChildren<Transform>(false))
                foreach (var c in t.gameObject.components.OfType<MonoBehaviour>().ToList()) c.DoAwake();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !IsAsset && Engine.Building == 0 && activeInHierarchy) mb.DoAwake();
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.IsDestroyed); }
        public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T && !c.IsDestroyed); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

        public void SendMessage(string method, object value = null)
        {
            // A message that no component handles does nothing here, unlike Unity's default
            // SendMessage, which logs an error for a missing receiver.
            foreach (var c in components.ToList()) c.Invoke(method, value);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws a UnityException.
            return Engine.Objects.Where(g => !g.IsDestroyed && g.activeInHierarchy && g.tag == tag).ToArray();
        }

        public static GameObject Find(string path)
        {
            bool rooted = path.StartsWith("/");
            var parts = path.Trim('/').Split('/');
            foreach (var go in Engine.Objects)
            {
                if (go.IsDestroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!rooted || t.parent == null)) return go;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (IsDestroyed) return;
            foreach (var child in transform.Children.ToList()) child.gameObject.DestroyNow();
            foreach (var c in components) { c.IsDestroyed = true; }
            if (transform.parent != null) transform.parent.Children.Remove(transform);
            IsDestroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }

        internal override void DestroyNow()
        {
            // Destroying a Transform destroys its whole object here, while Unity refuses to
            // destroy a Transform and logs an error.
            if (this is Transform) { gameObject.DestroyNow(); return; }
            IsDestroyed = true;
            gameObject.components.Remove(this);
        }

        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name);
                methods[key] = m;
            }
            return m;
        }

        /// <summary>Calls a method by name, private too, as Unity's messages do.</summary>
        internal object Invoke(string method, object value = null)
        {
            var m = FindMethod(GetType(), method);
            if (m == null) return null;
            var ps = m.GetParameters();
            var args = ps.Length == 0 ? new object[0] : new[] { value };
            try { return m.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal float waitUntil;
        internal Coroutine inner;
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            Invoke("Awake");
            // As in Unity, each script gets OnApplicationPause(false) as it starts, after Awake.
            Invoke("OnApplicationPause", false);
        }

        public Coroutine StartCoroutine(string method, object value = null)
        {
            var r = Invoke(method, value);
            return r is IEnumerator e ? StartCoroutine(e) : null;
        }

        /// <summary>
        /// The coroutine starts even on an inactive object, unlike Unity, which refuses to start it
        /// and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { co.done = true; coroutines.Remove(co); return; }
            var y = co.routine.Current;
            if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
            co.inner = y as Coroutine;
        }

        internal void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (IsDestroyed || !gameObject.activeInHierarchy) return;
                if (Time.time + 1e-4f < co.waitUntil || (co.inner != null && !co.inner.done)) continue;
                Advance(co);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// Both bounds are dropped, while Unity's RangeAttribute keeps them in its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Instantiate: copies a hierarchy with its components' serialized fields, pointing
    /// references inside the copied hierarchy at the copies.</summary>
    static class Cloner
    {
        public static Object Clone(Object original)
        {
            var srcRoot = Object.OwnerOf(original);
            var map = new Dictionary<Object, Object>();
            Engine.Building++;
            var root = Copy(srcRoot, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            Engine.Building--;
            root.AwakeAll();
            return original is GameObject ? root : map[original];
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(parent == null ? src.name + "(Clone)" : src.name);
            map[src] = go;
            go.SetActive(src.activeSelf);
            go.tag = src.tag;
            var t = go.transform;
            map[src.transform] = t;
            t.localScale = src.transform.localScale;
            t.localEulerAngles = src.transform.localEulerAngles;
            if (parent != null) t.SetParent(parent, false);
            t.localPosition = src.transform.localPosition;
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.Children.ToList()) Copy(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
            for (var type = src.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return !ReferenceEquals(o, null) && map.TryGetValue(o, out var m) ? m : v;
            if (v is UnityEngine.Events.UnityEventBase ev) return ev.CloneWith(x => (Object)Remap(x, map));
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in list) copy.Add(Remap(x, map));
                return copy;
            }
            // Array elements are neither remapped nor copied, so a reference into the cloned
            // hierarchy still points at the original. Unity points such references at the copies.
            if (v is Array a) { var copy = (Array)a.Clone(); return copy; }
            // Any other reference, such as an instance of a serializable class, is shared by the
            // original and the copy. Unity's Instantiate gives the copy its own deep copy.
            return v;
        }
    }
}
