// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Transform, Behaviour, MonoBehaviour, coroutines, invokes and the lifecycle engine behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";
        internal Object CloneRaw() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.go;
            if (g == null) return;
            while (g.transform.parentT != null) g = g.transform.parentT.go;
            g.keep = true;
        }
        public static Object FindObjectOfType(Type type) => Engine.Find(type);
        public static T FindObjectOfType<T>() where T : Object => (T)Engine.Find(typeof(T));
        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool prefab, keep, active = true;
        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            comps.Add(transform);
            Engine.objects.Add(this);
            if (Engine.building) Engine.buildList.Add(transform);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                var p = transform.parentT;
                return p == null ? !prefab : p.go.activeInHierarchy;
            }
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.go = this;
            comps.Add(c);
            Engine.Register(c);
            if (!Engine.building && c is Behaviour b && activeInHierarchy) Engine.Activate(b);
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, was);
        }

        /// <summary>First active scene object with this name (prefabs and inactive objects are not seen).</summary>
        public static GameObject Find(string name)
        {
            // A name containing '/' is compared here as a whole name, whereas Unity's
            // GameObject.Find treats it as a path through the hierarchy.
            foreach (var g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        public override string ToString() => name + " (UnityEngine.GameObject)";
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        /// <summary>Resets engine-side state of a fresh copy made by Instantiate.</summary>
        internal virtual void OnCloned() { }
    }

    /// <summary>Position is parent position + localPosition (parent rotation and scale are ignored).</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }
        /// <summary>
        /// Always world up here, whatever the rotation, whereas Unity's Transform.up follows the
        /// transform's rotation.
        /// </summary>
        public Vector3 up => Vector3.up;
        /// <summary>
        /// Always world right here, whatever the rotation, whereas Unity's Transform.right follows
        /// the transform's rotation.
        /// </summary>
        public Vector3 right => Vector3.right;
        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Adds straight to localPosition and ignores rotation, whereas Unity's default Space.Self
        /// turns the translation by the transform's rotation first.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, this)) return;
            bool was = go.activeInHierarchy;
            var world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            Engine.ActiveChanged(go, was);
        }

        /// <summary>Path of direct-child names ("a/b"); inactive children are found too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, live, started;
        internal Engine.TypeInfo info;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (Engine.building || go == null || !go.activeInHierarchy) return;
                if (value) Engine.Activate(this); else Engine.Deactivate(this, false);
            }
        }
        internal override void OnCloned() { awoken = live = started = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal int routineGen, invokeGen;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1) ?? Engine.FindMethod(GetType(), methodName, 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            return StartCoroutine((IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null));
        }
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.InvokeRec { target = this, name = methodName, due = Engine.time + time, gen = invokeGen });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.InvokeRec { target = this, name = methodName, due = Engine.time + time, rate = repeatRate, gen = invokeGen });
        public void CancelInvoke() => invokeGen++;
        public void CancelInvoke(string methodName)
        {
            foreach (var r in Engine.invokes) if (ReferenceEquals(r.target, this) && r.name == methodName) r.dead = true;
        }
        public static void print(object message) => Debug.Log(message);
        internal override void OnCloned() { base.OnCloned(); routineGen = invokeGen = 0; }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int gen, frame;
        internal bool done;
        internal double waitUntil = -1;
        internal Coroutine waitFor;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }

    /// <summary>The player-side machinery: object registry, lifecycle calls, destruction, cloning, coroutines and invokes.</summary>
    internal static class Engine
    {
        internal sealed class TypeInfo
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy;
            public MethodInfo[] Mouse;
            public List<(FieldInfo f, int kind)> fields = new List<(FieldInfo, int)>();
        }
        internal sealed class InvokeRec { public MonoBehaviour target; public string name; public double due; public float rate; public int gen; public bool dead; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> updaters = new List<Behaviour>(), pendingStart = new List<Behaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeRec> invokes = new List<InvokeRec>();
        internal static List<Component> buildList;
        internal static bool building, inFrame, dirty;
        internal static int frame;
        internal static double time;
        internal static float dt;

        static readonly Dictionary<Type, TypeInfo> infos = new Dictionary<Type, TypeInfo>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly string[] mouseNames = { "OnMouseEnter", "OnMouseDown", "OnMouseOver", "OnMouseUp", "OnMouseExit" };
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Clear()
        {
            objects.Clear(); updaters.Clear(); pendingStart.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
            Camera.all.Clear();
            buildList = null; building = inFrame = dirty = false; frame = 0; time = 0; dt = 0;
            foreach (var (f, v) in statics) f.SetValue(null, v is Array a ? a.Clone() : v);
        }

        static readonly HashSet<Assembly> scriptAssemblies = new HashSet<Assembly>();
        static readonly List<(FieldInfo f, object v)> statics = new List<(FieldInfo, object)>();

        /// <summary>The first time a script assembly's component appears, records its static fields' first values; Clear puts them back, as a new player process starts with them.</summary>
        static void SeeAssembly(Assembly asm)
        {
            if (asm == typeof(Engine).Assembly || !scriptAssemblies.Add(asm)) return;
            foreach (var t in asm.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)));
            }
        }

        internal static TypeInfo Info(Type type)
        {
            if (infos.TryGetValue(type, out var ti)) return ti;
            SeeAssembly(type.Assembly);
            ti = new TypeInfo();
            MethodInfo M(string n)
            {
                for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                {
                    var m = t.GetMethod(n, Declared, null, Type.EmptyTypes, null);
                    if (m != null) return m;
                }
                return null;
            }
            ti.Awake = M("Awake"); ti.OnEnable = M("OnEnable"); ti.Start = M("Start"); ti.Update = M("Update");
            ti.LateUpdate = M("LateUpdate"); ti.OnDisable = M("OnDisable"); ti.OnDestroy = M("OnDestroy");
            ti.Mouse = mouseNames.Select(M).ToArray();
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
                    var ft = f.FieldType;
                    int kind = typeof(Object).IsAssignableFrom(ft) ? 0 : ft.IsArray ? 1
                        : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? 2
                        : typeof(UnityEventBase).IsAssignableFrom(ft) ? 3 : -1;
                    if (kind >= 0) ti.fields.Add((f, kind));
                }
            return infos[type] = ti;
        }

        /// <summary>Instance method by name with the given parameter count, any access level, base classes included.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (methods.TryGetValue(key, out var mi)) return mi;
            for (var t = type; t != null && mi == null; t = t.BaseType)
                mi = t.GetMethods(Declared).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == paramCount);
            return methods[key] = mi;
        }

        internal static void Register(Component c)
        {
            if (building) buildList.Add(c);
            if (c is Camera cam) Camera.all.Add(cam);
            if (!(c is Behaviour b)) return;
            b.info = Info(c.GetType());
            if (b.info.Update != null || b.info.LateUpdate != null) updaters.Add(b);
        }

        internal static void LogException(Exception e)
        {
            var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Host.AddLog(e.GetType().Name + ": " + e.Message + (at != null ? "\n  " + at : ""));
        }

        internal static void Call(Behaviour b, MethodInfo m)
        {
            if (m == null) return;
            try
            {
                var r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
                if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (Exception e) { LogException(e); }
        }

        /// <summary>Awake the first time, then OnEnable if enabled; the object is active in the hierarchy.</summary>
        internal static void Activate(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, b.info.Awake);
                if (b.destroyed || !b.go.activeInHierarchy) return;
            }
            if (b.enabled && !b.live)
            {
                b.live = true;
                Call(b, b.info.OnEnable);
                if (b.info.Start != null && !b.started) pendingStart.Add(b);
            }
        }

        internal static void Deactivate(Behaviour b, bool stopRoutines)
        {
            if (b.live) { b.live = false; Call(b, b.info.OnDisable); }
            if (stopRoutines && b is MonoBehaviour m) { m.routineGen++; m.invokeGen++; }
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (building || was == now) return;
            if (now) ActivateTree(g); else DeactivateTree(g);
        }

        internal static void ActivateTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                if (c is Behaviour b && !b.destroyed && g.activeInHierarchy) Activate(b);
            foreach (var t in g.transform.children.ToArray())
                if (t.go.activeInHierarchy) ActivateTree(t.go);
        }

        static void DeactivateTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) if (c is Behaviour b) Deactivate(b, true);
            foreach (var t in g.transform.children.ToArray()) if (t.go.active) DeactivateTree(t.go);
        }

        internal static Object Find(Type type)
        {
            foreach (var g in objects)
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) return g;
                foreach (var c in g.comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            switch (obj)
            {
                case GameObject g:
                    var p = g.transform.parentT;
                    Kill(g);
                    p?.children.Remove(g.transform);
                    break;
                case Transform t:
                    Debug.LogError("Can't destroy Transform component of '" + t.name + "'. Destroying the transform component is not allowed.");
                    return;
                case Component c:
                    KillComponent(c);
                    c.go.comps.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
            dirty = true;
        }

        static void Kill(GameObject g)
        {
            foreach (var t in g.transform.children.ToArray()) Kill(t.go);
            foreach (var c in g.comps.ToArray()) KillComponent(c);
            g.destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c is Behaviour b)
            {
                Deactivate(b, true);
                if (b.awoken) Call(b, b.info.OnDestroy);
            }
            c.destroyed = true;
        }

        internal static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        internal static void Compact()
        {
            if (!dirty) return;
            dirty = false;
            objects.RemoveAll(g => g.destroyed);
            updaters.RemoveAll(b => b.destroyed);
            pendingStart.RemoveAll(b => b.destroyed);
            Camera.all.RemoveAll(c => c.destroyed);
        }

        // ---- Instantiate: deep copy of a hierarchy, references into it remapped to the copies ----

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.go;
            if (src == null) { var o = original.CloneRaw(); o.destroyed = false; return (T)o; }
            var map = new Dictionary<Object, Object>();
            var made = new List<Component>();
            var root = CloneTree(src, null, map, made);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = position ?? src.transform.position;
            if (position.HasValue) root.transform.localRotation = rotation;
            foreach (var c in made) { Remap(c, map); c.OnCloned(); Register(c); }
            if (!building && root.activeInHierarchy) ActivateTree(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            var g = new GameObject(src.name) { tag = src.tag, active = src.active };
            Transform s = src.transform, t = g.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            map[src] = g; map[s] = t;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                // MemberwiseClone leaves any field that holds a plain class instance, rather than
                // an Object, array, List or UnityEvent, shared with the original, whereas Unity's
                // Instantiate copies serialized plain-class fields by value.
                var k = (Component)c.CloneRaw();
                k.go = g;
                g.comps.Add(k);
                map[c] = k;
                made.Add(k);
            }
            foreach (var ch in s.children) CloneTree(ch.go, t, map, made);
            return g;
        }

        internal static object Remap(object v, Dictionary<Object, Object> map) =>
            v is Object o && map.TryGetValue(o, out var n) ? n : v;

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (var (f, kind) in Info(c.GetType()).fields)
            {
                var v = f.GetValue(c);
                if (v == null) continue;
                switch (kind)
                {
                    case 0:
                        f.SetValue(c, Remap(v, map));
                        break;
                    case 1:
                        var a = (Array)((Array)v).Clone();
                        if (a.Rank == 1 && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                            for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                        f.SetValue(c, a);
                        break;
                    case 2:
                        var l = (IList)Activator.CreateInstance(f.FieldType, v);
                        if (typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                            for (int i = 0; i < l.Count; i++) l[i] = Remap(l[i], map);
                        f.SetValue(c, l);
                        break;
                    case 3:
                        f.SetValue(c, ((UnityEventBase)v).Copy(map));
                        break;
                }
            }
        }

        // ---- frame phases ----

        internal static void RunStarts()
        {
            if (pendingStart.Count == 0) return;
            var list = pendingStart.ToArray();
            pendingStart.Clear();
            foreach (var b in list)
                if (!b.started && b.live && !b.destroyed) { b.started = true; Call(b, b.info.Start); }
        }

        internal static void RunUpdates(bool late)
        {
            foreach (var b in updaters.ToArray())
                if (b.live && !b.destroyed && (b.started || b.info.Start == null))
                    Call(b, late ? b.info.LateUpdate : b.info.Update);
        }

        internal static void RunInvokes()
        {
            var due = invokes.Where(r => !r.dead && r.due <= time + 1e-5).OrderBy(r => r.due).ToList();
            foreach (var r in due)
            {
                if (r.dead) continue;
                if (r.target.destroyed || r.gen != r.target.invokeGen) { r.dead = true; continue; }
                if (r.rate > 0) r.due += r.rate; else r.dead = true;
                var m = FindMethod(r.target.GetType(), r.name, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + r.target.GetType().Name + "." + r.name + " couldn't be called.");
                else Call(r.target, m);
            }
            invokes.RemoveAll(r => r.dead || r.target.destroyed || r.gen != r.target.invokeGen);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, gen = owner.routineGen };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.frame = frame; co.waitUntil = -1; co.waitFor = null;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more)
            {
                co.done = true;
                foreach (var w in coroutines.ToArray())
                    if (ReferenceEquals(w.waitFor, co) && !Stopped(w)) Step(w);
                return;
            }
            switch (co.routine.Current)
            {
                case WaitForSeconds w: co.waitUntil = time + w.seconds; break;
                case Coroutine c: co.waitFor = c; break;
                case IEnumerator e: co.waitFor = StartCoroutine(co.owner, e); break;
            }
        }

        static bool Stopped(Coroutine co)
        {
            if (!co.done && (co.owner.destroyed || co.gen != co.owner.routineGen)) co.done = true;
            return co.done;
        }

        internal static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (Stopped(co) || co.frame == frame) continue;
                if (co.waitFor != null ? !co.waitFor.done : co.waitUntil >= 0 && time + 1e-5 < co.waitUntil) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
