// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform and RectTransform, with the component lifecycle (Awake,
// OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines and Invoke.
// Engine, at the end, is the host's side: it holds the scenes and prefabs that the host registers
// and runs the frames, 60 a second. Only the members the game calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        // A destroyed object compares equal to null and converts to false, as in Unity.
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        /// <summary>Builds a fresh copy of a prefab that Resources.Load gave.</summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // Only prefabs that Resources.Load gave can be copied in this stub, and anything else
            // throws; Unity's Instantiate also copies scene GameObjects and single components.
            if (!(original is GameObject prefab) || prefab.builder == null)
                throw new NotSupportedException("only prefabs from Resources.Load can be instantiated: " + original);
            return (T)(Object)Engine.Build(() =>
            {
                var go = prefab.builder();
                go.name = prefab.name + "(Clone)";
                if (parent != null) go.transform.SetParent(parent, worldPositionStays);
                return go;
            });
        }

        /// <summary>Destroys a GameObject at the end of the frame, or after t seconds of scaled time.</summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

        /// <summary>
        /// For a child object this stub keeps its whole root hierarchy; Unity's DontDestroyOnLoad
        /// only works for root objects and logs a warning for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.keepOnLoad = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Func<GameObject> builder;
        internal bool activeSelfFlag = true, keepOnLoad;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.Register(this);
            foreach (var type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        /// <summary>A prefab asset: not in the scene; Instantiate runs its builder.</summary>
        internal GameObject(string name, Func<GameObject> builder)
        {
            this.name = name;
            this.builder = builder;
            transform = Attach(new Transform());
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Engine.RefreshTree(this);
        }

        public bool CompareTag(string t) => tag == t;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = Attach((Component)Activator.CreateInstance(type));
            if (c is Behaviour b) Engine.Added(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        IEnumerable<GameObject> Tree(bool includeInactive) =>
            includeInactive || activeInHierarchy
                ? new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree(includeInactive)))
                : Enumerable.Empty<GameObject>();

        /// <summary>Pre-order, this object first; only active objects are searched unless includeInactive.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            // This walks up through inactive parents too; Unity's GetComponentInParent without
            // includeInactive only returns components on active objects.
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }

        /// <summary>The first active object of that name, in the order they were made.</summary>
        public static GameObject Find(string name) => Engine.Live.FirstOrDefault(g => g.name == name);
        /// <summary>
        /// Any tag string is accepted, and one that no object carries gives null; Unity throws when
        /// the tag is not defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.Live.FirstOrDefault(g => g.tag == tag);

        /// <summary>Calls the method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value, true);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true, awoken, live, started;
        public bool enabled { get => enabledFlag; set { enabledFlag = value; Engine.Refresh(this); } }
        public bool isActiveAndEnabled => enabledFlag && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// The routine starts even when the object is inactive; Unity refuses to start a coroutine
        /// on an inactive object and logs an error instead.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal int steppedFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
            set => localPosition = _parent == null ? value : Divide(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        static float Divide(float a, float b) => b == 0 ? a : a / b;
        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Divide(a.x, b.x), Divide(a.y, b.y), Divide(a.z, b.z));

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                localScale = newParent == null ? s : Divide(s, newParent.lossyScale);
            }
            Engine.RefreshTree(gameObject);
        }

        /// <summary>Moves along this transform's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // This is just the x and y of localPosition; Unity measures anchoredPosition from the
            // anchor reference point, so the two only agree when the anchors and pivot line up
            // with the parent's pivot.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    /// <summary>
    /// The host's side of the engine: the scenes and prefabs it registers, and the frame loop.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float next, float rate)> invokes =
            new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(GameObject go, float due)> doomed = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static int building;
        static string nextScene;
        internal static string activeScene = "";
        internal static AsyncOperation loading;

        /// <summary>Every object in the scene, and those kept across loads, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;
        internal static IEnumerable<GameObject> Live => objects.Where(g => g.activeInHierarchy);

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabs[path] = build;

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Added(Behaviour b)
        {
            behaviours.Add(b);
            Refresh(b);
        }

        /// <summary>Runs a builder; Awake and OnEnable come once all it made is in place.</summary>
        internal static GameObject Build(Func<GameObject> build)
        {
            building++;
            GameObject go;
            try { go = build(); }
            finally { building--; }
            if (building == 0)
                foreach (var b in behaviours.ToArray()) Refresh(b);
            return go;
        }

        internal static void Refresh(Behaviour b)
        {
            if (building > 0 || b.destroyed) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            bool on = active && b.enabledFlag;
            if (on == b.live) return;
            b.live = on;
            Call(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToArray()) Refresh(b);
            foreach (var child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        /// <summary>The method of that name that takes the argument given, else the one that takes none.</summary>
        static MethodInfo Method(Type type, string name, object arg)
        {
            var key = (type, name, arg?.GetType());
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                var named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
                found = named.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
                    ?? named.FirstOrDefault(m => m.GetParameters().Length == 0) ?? named.FirstOrDefault();
            }
            return methods[key] = found;
        }

        /// <summary>Calls a script's method by name; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static bool Call(Component target, string name, object arg = null)
        {
            var m = Method(target.GetType(), name, arg);
            if (m == null) return false;
            var n = m.GetParameters().Length;
            try { m.Invoke(target, n == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            catch (ArgumentException e) { Debug.LogError(e.Message); }
            return true;
        }

        internal static void Send(GameObject go, string name, object arg, bool requireReceiver)
        {
            bool received = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                received |= Call(mb, name, arg);
            if (!received && requireReceiver) Debug.LogError($"SendMessage {name} has no receiver!");
        }

        internal static void Destroy(Object obj, float t)
        {
            // Passing a component or asset throws here; Unity's Destroy also removes a single
            // component or an asset.
            var go = obj as GameObject ?? throw new NotSupportedException("only GameObjects are destroyed here");
            doomed.Add((go, Time.time + t));
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            go.transform.parent?.children.Remove(go.transform);
            foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (var c in go.components)
            {
                if (c is Behaviour b)
                {
                    if (b.live) { b.live = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                    behaviours.Remove(b);
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        static bool Step(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            c.resumeAt = Time.time;
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                try
                {
                    if (!top.MoveNext()) { c.stack.Pop(); continue; }
                }
                catch (Exception e) { Debug.LogError(e); return false; }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (top.Current is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
                // A yielded Coroutine, null or any other value resumes on the next frame here; in
                // Unity, yielding the Coroutine that StartCoroutine returned waits until that
                // coroutine ends.
                return true;
            }
            return false;
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add((owner, method, Time.time + time, rate));

        static void Each(string method)
        {
            foreach (var b in behaviours.ToArray())
                if (b.live && b.started && !b.destroyed) Call(b, method);
        }

        /// <summary>One frame of 1/60 s: Start, FixedUpdate and physics, Update, coroutines and
        /// Invoke, LateUpdate, then the destroys and scene loads that wait for the end of the frame.</summary>
        public static void Frame()
        {
            Time.Advance();
            foreach (var b in behaviours.ToArray())
            {
                if (!b.live || b.started || b.destroyed) continue;
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate and the physics step run exactly once per 1/60 s frame here; Unity runs
            // them on their own fixed step (0.02 s by default), so a frame can have zero, one or
            // several of them.
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step();
            }
            Each("Update");
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.steppedFrame < Time.frameCount && Time.time >= c.resumeAt && !Step(c)) coroutines.Remove(c);
            }
            for (int i = 0; i < invokes.Count; i++)
            {
                var inv = invokes[i];
                if (inv.owner.destroyed) { invokes.RemoveAt(i--); continue; }
                if (Time.time < inv.next) continue;
                invokes[i] = (inv.owner, inv.method, inv.next + inv.rate, inv.rate);
                Call(inv.owner, inv.method);
            }
            Each("LateUpdate");
            foreach (var d in doomed.ToArray())
            {
                if (d.due > Time.time) continue;
                doomed.Remove(d);
                DestroyNow(d.go);
            }
            if (loading != null && loading.allowSceneActivation) nextScene = loading.sceneName;
            if (nextScene != null) LoadScene(nextScene);
        }

        internal static void RequestScene(string name) => nextScene = name;

        /// <summary>Unloads the scene, keeping DontDestroyOnLoad objects, and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            nextScene = null;
            loading = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(go);
            activeScene = name;
            Debug.Log($"[Scene] {name}");
            Build(() => { build(); return null; });
        }

        /// <summary>Clears the whole game, kept objects and PlayerPrefs included.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            nextScene = null;
            loading = null;
            activeScene = "";
            PlayerPrefs.DeleteAll();
            Physics.Reset();
            Gizmos.WireCubes.Clear();
            AudioListener.volume = 1;
            Time.Reset();
        }
    }
}
