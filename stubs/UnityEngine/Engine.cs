// Stand-in for the Unity engine (not Unity itself): objects, components, the life cycle, Invoke and
// coroutines, stepped frame by frame by a host program through EngineHost. Only the members the
// game's scripts call are here.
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
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>
        /// Destruction takes effect at once, so the object compares equal to null right after the
        /// call, where Unity waits until the end of the frame. OnDestroy is never sent, and a
        /// single destroyed component gets no OnDisable.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (IsNull(o)) return;
            if (o is GameObject g) EngineHost.DestroyTree(g);
            else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; EngineHost.Forget(c); }
            else o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            // A child object is silently ignored, where Unity logs a warning that
            // DontDestroyOnLoad only works for root objects.
            if (g && g.transform.parent == null) g.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.ActiveObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only GameObjects and components can be copied, and any other Object fails with a
        /// NullReferenceException, where Unity also clones assets such as ScriptableObjects.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled sends no OnEnable or OnDisable, where Unity sends them when the value
        /// changes on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new Invocation { owner = this, method = methodName, due = Time.time + time }); }
        public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }
        public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return EngineHost.StartRoutine(this, (IEnumerator)EngineHost.Send(this, methodName), methodName); }
        public void StopCoroutine(IEnumerator routine) { EngineHost.StopRoutines(c => ReferenceEquals(c.owner, this) && ReferenceEquals(c.routine, routine)); }
        public void StopCoroutine(string methodName) { EngineHost.StopRoutines(c => ReferenceEquals(c.owner, this) && c.method == methodName); }
        public void StopAllCoroutines() { EngineHost.StopRoutines(c => ReferenceEquals(c.owner, this)); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, where a GameObject made with new in Unity has a
            // plain Transform.
            transform = new RectTransform();
            Attach(transform);
            EngineHost.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> before = value ? null : Hierarchy(false).ToList();
            bool was = activeInHierarchy;
            active = value;
            if (value && activeInHierarchy && !was) EngineHost.Activate(this);
            if (!value) EngineHost.Deactivate(before);
        }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (activeInHierarchy) EngineHost.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Hierarchy(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Hierarchy(includeInactive))
                    yield return g;
        }

        /// <summary>
        /// Only the whole name is matched, where Unity also accepts a path of names separated by
        /// slashes.
        /// </summary>
        public static GameObject Find(string name) { return EngineHost.ActiveObjects().FirstOrDefault(g => g.name == name); }
        /// <summary>
        /// An undefined tag gives null here, where Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return EngineHost.ActiveObjects().FirstOrDefault(g => g.tag == tag); }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// The setter also keeps local values, where Unity's keeps the world position. A change of
        /// parent sends no OnEnable or OnDisable, even when the object's active state in the
        /// hierarchy changes.
        /// </summary>
        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }

        /// <summary>Keeps the local position, rotation and scale.</summary>
        public void SetParent(Transform newParent)
        {
            if (parentT != null) parentT.children.Remove(this); else EngineHost.roots.Remove(gameObject);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this); else EngineHost.roots.Add(gameObject);
        }

        public Vector3 lossyScale
        {
            get { Vector3 s = parentT == null ? Vector3.one : parentT.lossyScale; return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z); }
        }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object wait;
        internal int frameYielded;
        internal float resumeAt;
        internal bool done;
    }

    class Invocation { public MonoBehaviour owner; public string method; public float due; }

    /// <summary>
    /// The host's side of the engine: registers scene builders, steps frames, presses keys, and
    /// reads back what was logged, drawn and played.
    /// </summary>
    public static class EngineHost
    {
        public static float FrameStep = 0.02f;
        public static bool EchoLog = true;
        public static bool QuitRequested;
        public static int Frame;
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> Drawn = new List<string>();
        public static readonly List<string> Played = new List<string>();

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static readonly List<Action> later = new List<Action>();
        static readonly HashSet<string> keysPressed = new HashSet<string>();
        internal static readonly HashSet<string> keysDown = new HashSet<string>();
        static int pendingLevel = -1;

        public static void RegisterLevel(int level, Action build) { levels[level] = build; }
        internal static void RequestLevel(int level) { pendingLevel = level; }
        public static void PressKey(string key) { keysPressed.Add(key.ToLowerInvariant()); }
        public static void Later(Action action) { later.Add(action); }
        public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

        public static void Write(string line)
        {
            Log.Add(line);
            if (EchoLog) Console.WriteLine(line);
        }

        /// <summary>Destroys every root not kept by DontDestroyOnLoad and builds the level.</summary>
        public static void LoadLevel(int level)
        {
            pendingLevel = -1;
            foreach (GameObject g in roots.ToList())
                if (!g.kept) DestroyTree(g);
            Application.loadedLevel = level;
            levels[level]();
        }

        /// <summary>Empties the scene and the engine's state, as at a fresh start of the app.</summary>
        public static void Reset()
        {
            foreach (GameObject g in roots.ToList()) DestroyTree(g);
            invokes.Clear(); coroutines.Clear(); later.Clear(); keysPressed.Clear(); keysDown.Clear();
            Log.Clear(); Errors.Clear(); Drawn.Clear(); Played.Clear();
            pendingLevel = -1; QuitRequested = false; Frame = 0;
            Time.time = 0; Time.timeScale = 1;
            Screen.width = 1920; Screen.height = 1080;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            TouchScreenKeyboard.last = null;
        }

        public static void Step()
        {
            Frame++;
            keysDown.Clear(); keysDown.UnionWith(keysPressed); keysPressed.Clear();
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;

            List<Action> due = later.ToList();
            later.Clear();
            foreach (Action a in due) Guard(a);

            foreach (MonoBehaviour b in Running())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine) StartRoutine(b, routine, "Start");
                }
            // FixedUpdate runs exactly once per frame, where Unity runs it as often as its fixed
            // timestep fits into the elapsed time.
            foreach (MonoBehaviour b in Running()) if (b.started && Live(b)) Send(b, "FixedUpdate");
            // LateUpdate is never sent after this, unlike in Unity.
            foreach (MonoBehaviour b in Running()) if (b.started && Live(b)) Send(b, "Update");

            Invocation next;
            while ((next = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault()) != null)
            {
                invokes.Remove(next);
                if (!next.owner.destroyed) Send(next.owner, next.method);
            }

            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && !(c.wait is WaitForEndOfFrame) && Ready(c)) Resume(c);

            Drawn.Clear();
            // OnGUI is called once per frame, where Unity calls it at least twice, for the layout
            // and repaint events. OnDrawGizmos, which Unity sends only in the editor, runs here
            // every frame.
            foreach (MonoBehaviour b in Running()) if (Live(b)) { Send(b, "OnGUI"); Send(b, "OnDrawGizmos"); }

            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.wait is WaitForEndOfFrame) Resume(c);

            if (pendingLevel >= 0) LoadLevel(pendingLevel);
            // While a web request is on its way, frames take real time, as on the phone.
            if (coroutines.Any(c => c.wait is WWW w && !w.isDone)) System.Threading.Thread.Sleep((int)(FrameStep * 1000));
        }

        /// <summary>Steps frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - FrameStep / 2 && !QuitRequested; t += FrameStep) Step();
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return roots.ToList().SelectMany(r => r.Hierarchy(false));
        }

        static List<MonoBehaviour> Running()
        {
            return ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            foreach (GameObject o in g.Hierarchy(false).ToList())
                foreach (Component c in o.components.ToList())
                    if (o.activeInHierarchy) Wake(c);
        }

        internal static void Deactivate(List<GameObject> wasActive)
        {
            foreach (GameObject o in wasActive)
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                    if (b.awoken)
                    {
                        StopRoutines(c => ReferenceEquals(c.owner, b));
                        if (b.enabled) Send(b, "OnDisable");
                    }
        }

        internal static void DestroyTree(GameObject g)
        {
            if (g.destroyed) return;
            if (g.activeInHierarchy) Deactivate(g.Hierarchy(false).ToList());
            foreach (GameObject o in g.Hierarchy(true).ToList())
            {
                o.destroyed = true;
                foreach (Component c in o.components) { c.destroyed = true; Forget(c); }
            }
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            roots.Remove(g);
        }

        internal static void Forget(Component c)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
            StopRoutines(r => ReferenceEquals(r.owner, c));
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopRoutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.Where(c => match(c))) c.done = true;
            coroutines.RemoveAll(match);
        }

        static bool Ready(Coroutine c)
        {
            if (c.wait is WaitForSeconds) return Time.time >= c.resumeAt;
            if (c.wait is WWW w) return w.isDone;
            if (c.wait is Coroutine inner) return inner.done;
            return c.frameYielded < Frame;
        }

        static void Resume(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (c.done) return;
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            c.wait = c.routine.Current;
            c.frameYielded = Frame;
            if (c.wait is WaitForSeconds s) c.resumeAt = Time.time + s.seconds;
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a parameterless method by name, public or private, as Unity's messages do.</summary>
        internal static object Send(MonoBehaviour b, string method)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                messages[(type, method)] = m;
            }
            object result = null;
            if (m != null) Guard(() => result = m.Invoke(b, null));
            return result;
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                Errors.Add(inner.ToString());
                Write(inner.GetType().Name + ": " + inner.Message);
            }
        }
    }

    /// <summary>Instantiate: copies a hierarchy with its components and their serialized fields.</summary>
    static class Cloner
    {
        public static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            if (copy.activeInHierarchy) EngineHost.Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag };
            g.active = source.active;
            if (parent != null) g.transform.SetParent(parent);
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            ((RectTransform)g.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool engineField = t.Assembly == typeof(Object).Assembly;
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if ((engineField || serialized) && !f.IsDefined(typeof(NonSerializedAttribute)))
                        f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
            Type type = value.GetType();
            if (value is Array array)
            {
                Array result = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), map), i);
                return result;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            if (type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            // Any other reference, such as a Dictionary or a class without Serializable, is shared
            // with the clone, where Unity does not serialize it and the clone keeps its own
            // initial value.
            return value;
        }
    }
}
