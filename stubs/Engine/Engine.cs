// Stand-in for the engine: the frame loop that the start and the tests drive, the life cycle calls, 2D triggers and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static Action<string> LogSink = Console.WriteLine;

        internal class Invocation { public MonoBehaviour target; public string method; public float due, rate; }
        class Timer { public float due; public Action action; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> tickers = new List<MonoBehaviour>();
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly List<Rigidbody2D> rigidbodies = new List<Rigidbody2D>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Step();
        }

        public static void After(float seconds, Action action) { timers.Add(new Timer { due = Time.time + seconds, action = action }); }

        public static GameObject AsPrefab(GameObject go)
        {
            foreach (var g in Tree(go)) g.isAsset = true;
            return go;
        }

        public static void Step()
        {
            Time.frameCount++;
            // Every frame lasts a fixed 0.02 seconds times timeScale, while Unity measures the
            // real time the frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += FrameTime;
            RunStarts();
            // FixedUpdate runs exactly once per frame here, and never while timeScale is 0. Unity
            // may run it zero or several times a frame, on its own fixed timestep.
            if (Time.deltaTime > 0)
            {
                Each("FixedUpdate");
                Triggers();
                RunStarts();
            }
            Each("Update");
            RunInvokes();
            foreach (var t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                timers.Remove(t);
                Safe(t.action);
            }
            RunRoutines();
            Safe(() => LeanTween.Update(Time.deltaTime));
            Each("LateUpdate");
            Flush();
        }

        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); tickers.Clear(); colliders.Clear(); rigidbodies.Clear(); destroyQueue.Clear(); invokes.Clear(); routines.Clear(); timers.Clear(); startQueue.Clear(); contacts.Clear();
            LeanTween.Clear();
            UnityEngine.Advertisements.Advertisement.Reset();
            Resources.Clear();
            Input.SetTouches();
            Time.timeScale = 1f; Time.time = 0; Time.unscaledTime = 0; Time.deltaTime = 0; Time.frameCount = 0;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[key] = m;
        }

        internal static string Describe(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            var where = (e.StackTrace ?? "").Split('\n').Take(3).Select(s => s.Trim());
            return e.GetType().Name + ": " + e.Message + "\n  " + string.Join("\n  ", where);
        }

        internal static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { LogSink(Describe(e)); }
        }

        internal static bool Send(Component c, string name, params object[] args)
        {
            var m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return false;
            Safe(() => m.Invoke(c, args.Length == 0 ? null : args));
            return true;
        }

        internal static void Register(Component c)
        {
            if (c is Collider2D col) colliders.Add(col);
            if (c is Rigidbody2D rb) rigidbodies.Add(rb);
            if (c is MonoBehaviour b && new[] { "Update", "FixedUpdate", "LateUpdate" }.Any(n => FindMethod(b.GetType(), n, 0) != null)) tickers.Add(b);
        }

        static void Each(string name)
        {
            foreach (var b in tickers.ToArray())
                if (b.started && b.isActiveAndEnabled && FindMethod(b.GetType(), name, 0) != null) Send(b, name);
        }

        // ---- life cycle ----
        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        internal static List<GameObject> ActiveTree(GameObject go) { return Tree(go).Where(g => g.activeInHierarchy).ToList(); }

        internal static void ActivityChanged(List<GameObject> before, List<GameObject> after)
        {
            foreach (var g in before.Where(g => !after.Contains(g)))
                foreach (var c in g.components.ToArray())
                {
                    if (c is Behaviour b && b.enabled && b.awoken) Send(b, "OnDisable");
                    if (c is MonoBehaviour m) foreach (var r in routines) if (r.owner == m) r.stopped = true;
                }
            Wake(after.Where(g => !before.Contains(g)).SelectMany(g => g.components).ToList());
        }

        internal static void Wake(List<Component> list)
        {
            foreach (var c in list.Where(c => !c.awoken).ToList())
            {
                if (!c.gameObject.activeInHierarchy || c.destroyed) continue;
                c.awoken = true;
                Send(c, "Awake");
            }
            foreach (var c in list)
            {
                if (c.destroyed || !c.awoken || !c.gameObject.activeInHierarchy) continue;
                if (c is Behaviour b && b.enabled) Send(b, "OnEnable");
                if (c is MonoBehaviour m && !m.started && !startQueue.Contains(m)) startQueue.Add(m);
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10 && startQueue.Count > 0; pass++)
            {
                var ready = startQueue.Where(m => m.destroyed || m.isActiveAndEnabled).ToList();
                if (ready.Count == 0) return;
                foreach (var m in ready)
                {
                    startQueue.Remove(m);
                    if (m.destroyed) continue;
                    m.started = true;
                    Send(m, "Start");
                }
            }
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                var m = FindMethod(i.target.GetType(), i.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called."); continue; }
                Safe(() => m.Invoke(i.target, null));
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, method = method };
            routines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            bool more = false;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogSink(Describe(e)); }
            if (!more || co.stopped) { co.done = true; routines.Remove(co); return; }
            object y = co.routine.Current;
            co.waitUntil = y is WaitForSeconds w ? Time.time + w.seconds : 0;
            co.waitFor = y as Coroutine;
            if (y is IEnumerator nested) co.waitFor = StartRoutine(co.owner, nested, null);
        }

        static void RunRoutines()
        {
            foreach (var co in routines.ToList())
            {
                if (co.stopped || co.owner.destroyed) { co.done = true; routines.Remove(co); continue; }
                if (co.lastFrame == Time.frameCount || co.waitUntil > Time.time || (co.waitFor != null && !co.waitFor.done)) continue;
                Advance(co);
            }
        }

        // ---- destroy at the end of the frame ----
        static void Flush()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in queue)
            {
                if (o == null) continue;
                if (o is GameObject go)
                {
                    var active = ActiveTree(go);
                    foreach (var g in Tree(go).ToList())
                        foreach (var c in g.components.ToArray())
                        {
                            if (active.Contains(g) && c is Behaviour b && b.enabled && b.awoken) Send(b, "OnDisable");
                            if (c.awoken) Send(c, "OnDestroy");
                        }
                    if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                    foreach (var g in Tree(go).ToList()) { g.destroyed = true; foreach (var c in g.components) Unregister(c); objects.Remove(g); }
                }
                else if (o is Component c && !(c is Transform))
                {
                    if (c is Behaviour b && b.enabled && b.awoken && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    if (c.awoken) Send(c, "OnDestroy");
                    Unregister(c);
                    c.gameObject.components.Remove(c);
                }
            }
        }

        static void Unregister(Component c)
        {
            c.destroyed = true;
            if (c is Collider2D col) colliders.Remove(col);
            if (c is Rigidbody2D rb) rigidbodies.Remove(rb);
            if (c is MonoBehaviour b) tickers.Remove(b);
        }

        // ---- 2D triggers ----
        static bool Live(Collider2D c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        static void Bounds(Collider2D c, out Vector2 centre, out Vector2 half)
        {
            var t = c.transform;
            Vector3 s = t.lossyScale;
            float z = t.eulerAngles.z;
            Vector3 off = Transform.RotateZ(new Vector3(c.offset.x * s.x, c.offset.y * s.y, 0), z);
            centre = t.position + off;
            double r = z * Math.PI / 180, cos = Math.Abs(Math.Cos(r)), sin = Math.Abs(Math.Sin(r));
            float w = Math.Abs(c.Size.x * s.x), h = Math.Abs(c.Size.y * s.y);
            // A rotated box is replaced by the axis-aligned box that encloses it, so at 45 degrees
            // a 1 by 1 box counts as about 1.41 wide. Unity tests the exact rotated shape.
            half = new Vector2((float)(w * cos + h * sin) / 2, (float)(w * sin + h * cos) / 2);
        }

        /// <summary>
        /// isTrigger is never checked. Any overlap between a collider under an active Rigidbody2D
        /// and another collider sends OnTriggerEnter2D and OnTriggerExit2D. Unity sends these only
        /// when one collider of the pair is a trigger, and sends collision messages otherwise. No
        /// OnTriggerStay2D is ever sent here.
        /// </summary>
        static void Triggers()
        {
            var bodies = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (var rb in rigidbodies.Where(r => r.gameObject.activeInHierarchy))
                foreach (var c in Tree(rb.gameObject).SelectMany(g => g.components.OfType<Collider2D>()).Where(Live)) bodies[c] = rb;
            var moving = bodies.Keys.Select(c => { Vector2 centre, half; Bounds(c, out centre, out half); return (c, centre, half); }).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var b in colliders)
            {
                if (!Live(b)) continue;
                Vector2 cb, hb;
                Bounds(b, out cb, out hb);
                Rigidbody2D bb;
                bodies.TryGetValue(b, out bb);
                // Pairs on the same body are skipped, and boxes that only touch or overlap by less
                // than 0.0001 don't count as overlapping.
                foreach (var a in moving)
                    if (a.c != b && bodies[a.c] != bb && Math.Abs(a.centre.x - cb.x) < a.half.x + hb.x - 1e-4f && Math.Abs(a.centre.y - cb.y) < a.half.y + hb.y - 1e-4f)
                        now.Add(a.c.GetHashCode() < b.GetHashCode() ? (a.c, b) : (b, a.c));
            }
            foreach (var p in now.Where(p => !contacts.Contains(p)).ToList()) Touch(p, "OnTriggerEnter2D");
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToList()) Touch(p, "OnTriggerExit2D");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Touch((Collider2D, Collider2D) p, string message)
        {
            Deliver(p.Item1, p.Item2, message);
            Deliver(p.Item2, p.Item1, message);
        }

        static void Deliver(Collider2D to, Collider2D other, string message)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (var c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour) Send(c, message, other);
        }
    }

    static class Clone
    {
        internal static T Make<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            foreach (var g in Engine.Tree(src).ToList())
            {
                var copy = new GameObject(true) { name = g.name, layer = g.layer, tag = g.tag, activeField = g.activeField };
                map[g] = copy;
                foreach (var c in g.components)
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                    if (c is Transform) copy.transform = (Transform)cc;
                    map[c] = cc;
                    Engine.Register(cc);
                }
            }
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Transform t)
                {
                    var ct = (Transform)pair.Value;
                    ct.localPos = t.localPos; ct.localEuler = t.localEuler; ct.localScl = t.localScl;
                    foreach (var child in t.children) { var cc = (Transform)map[child]; cc.parentT = ct; ct.children.Add(cc); }
                    if (t is RectTransform rt) ((RectTransform)ct).sizeDelta = rt.sizeDelta;
                }
                else if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map);
            }
            var root = (GameObject)map[src];
            root.name = src.name + "(Clone)";
            foreach (var g in Engine.Tree(root)) Engine.objects.Add(g);
            if (position.HasValue) { root.transform.localPos = position.Value; root.transform.localEuler = rotation.Value.eulerAngles; }
            if (parent != null) { root.transform.parentT = parent; parent.children.Add(root.transform); }
            Engine.Wake(Engine.ActiveTree(root).SelectMany(g => g.components).ToList());
            return (T)map[original];
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public readonly fields also pass this test and get copied, while Unity does
                    // not serialize readonly fields.
                    bool serialized = (f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0) || f.IsDefined(typeof(SerializeField), false);
                    if (serialized && Serializable(f.FieldType)) f.SetValue(to, Copy(f.GetValue(from), map));
                }
        }

        static bool Serializable(Type t)
        {
            // Every value type counts as copyable, even structs without [Serializable]. Unity
            // serializes only its built-in structs and those marked [Serializable], so such a
            // field keeps its value in a clone here but not in Unity.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            // Arrays and lists are judged by their element type alone, so nested ones such as
            // List<List<int>> are copied. Unity does not serialize nested arrays or lists.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var item in list) copy.Add(Copy(item, map));
                return copy;
            }
            var obj = Activator.CreateInstance(t, true);
            CopyFields(v, obj, t, map);
            return obj;
        }
    }
}
