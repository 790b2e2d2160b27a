// Stand-in for the engine: objects, components, transforms, the life cycle, Invoke, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    /// <summary>
    /// The min and max are dropped here; Unity's RangeAttribute keeps them in its min and max
    /// fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return Clone.Make(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Clone.Make(original, parent, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Clone.Make(original, null, position, rotation); }
        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }
        public static void Destroy(Object obj, float t) { Engine.After(t, () => Destroy(obj)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var list = new List<T>();
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.destroyed || go.isAsset || (!includeInactive && !go.activeInHierarchy)) continue;
                if (go is T g) list.Add(g);
                foreach (var c in go.components) if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeField = true, isAsset;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }
        internal GameObject(bool bare) { }

        public bool activeSelf { get { return activeField; } }
        public bool activeInHierarchy { get { return !destroyed && !isAsset && activeField && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); } }
        public GameObject gameObject { get { return this; } }

        public void SetActive(bool value)
        {
            if (activeField == value) return;
            var before = Engine.ActiveTree(this);
            activeField = value;
            Engine.ActivityChanged(before, Engine.ActiveTree(this));
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) transform.MakeRect();
                return transform;
            }
            if (type.Namespace == "UnityEngine.UI" && !(transform is RectTransform)) transform.MakeRect();
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Register(c);
            if (activeInHierarchy) Engine.Wake(new List<Component> { c });
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (var go in Engine.Tree(this))
                if (includeInactive || go.activeInHierarchy) { var c = go.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parentT) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        internal bool awoken;
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == (object)this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return null; }
            return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
        }
        public void StopCoroutine(string methodName) { foreach (var c in Engine.routines) if (c.owner == this && c.method == methodName) c.stopped = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.routines) if (c.owner == this && c.routine == routine) c.stopped = true; }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Vector3 lp, le, ls = Vector3.one, worldPos, worldEuler, worldScale;
        Transform pt;
        bool dirty = true;
        internal Vector3 localPos { get { return lp; } set { lp = value; Dirty(); } }
        internal Vector3 localEuler { get { return le; } set { le = value; Dirty(); } }
        internal Vector3 localScl { get { return ls; } set { ls = value; Dirty(); } }
        internal Transform parentT { get { return pt; } set { pt = value; Dirty(); } }

        void Dirty()
        {
            if (dirty) return;
            dirty = true;
            foreach (var c in children) c.Dirty();
        }

        /// <summary>
        /// A parent's rotation is applied only about z, and Euler angles are added component by
        /// component. Unity composes full 3D rotations, so here a parent turned about x or y does
        /// not move or turn its children as it does in Unity.
        /// </summary>
        void World()
        {
            if (!dirty) return;
            if (pt == null) { worldPos = lp; worldEuler = le; worldScale = ls; }
            else
            {
                Vector3 ps = pt.lossyScale;
                worldEuler = pt.eulerAngles + le;
                worldScale = new Vector3(ps.x * ls.x, ps.y * ls.y, ps.z * ls.z);
                worldPos = pt.position + RotateZ(new Vector3(lp.x * ps.x, lp.y * ps.y, lp.z * ps.z), pt.eulerAngles.z);
            }
            dirty = false;
        }
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/')) { t = t.children.FirstOrDefault(c => c.name == part); if (t == null) return null; }
            return t;
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == parentT) return;
            Vector3 wp = position, we = eulerAngles, ws = lossyScale;
            var before = Engine.ActiveTree(gameObject);
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                eulerAngles = we;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Engine.ActivityChanged(before, Engine.ActiveTree(gameObject));
        }
        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 eulerAngles
        {
            get { World(); return worldEuler; }
            set { localEuler = parentT == null ? value : value - parentT.eulerAngles; }
        }
        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); } set { eulerAngles = value.eulerAngles; } }
        public Vector3 lossyScale
        {
            get { World(); return worldScale; }
        }
        public Vector3 position
        {
            get { World(); return worldPos; }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        internal static Vector3 RotateZ(Vector3 v, float degrees)
        {
            if (degrees == 0) return v;
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 s = lossyScale, v = RotateZ(w - position, -eulerAngles.z);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        /// <summary>
        /// Moves along the object's axes turned about z only, where Unity's Translate uses the full
        /// rotation.
        /// </summary>
        public void Translate(Vector3 v) { position = position + RotateZ(v, eulerAngles.z); }

        internal void MakeRect()
        {
            var rt = new RectTransform { localPos = localPos, localEuler = localEuler, localScl = localScl, parentT = parentT, gameObject = gameObject };
            rt.children.AddRange(children);
            foreach (var c in children) c.parentT = rt;
            if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = rt;
            gameObject.components[gameObject.components.IndexOf(this)] = rt;
            gameObject.transform = rt;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// Treated as the plain local position, ignoring anchors and pivot, which Unity measures it
        /// from.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPos; } set { localPos = new Vector3(value.x, value.y, localPos.z); } }
        public Vector3 anchoredPosition3D { get { return localPos; } set { localPos = value; } }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool stopped, done;
        internal float waitUntil;
        internal Coroutine waitFor;
        internal int lastFrame;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.LogSink(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.LogSink("Warning: " + message); }
        public static void LogError(object message) { Engine.LogSink("Error: " + message); }
        public static void LogException(Exception e) { Engine.LogSink(Engine.Describe(e)); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) { assets[path] = asset; }
        /// <summary>
        /// Only paths given to Register are found, unlike Unity, which loads assets from the
        /// project's Resources folders.
        /// </summary>
        public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        internal static void Clear() { assets.Clear(); }
    }

    public static class Application
    {
        /// <summary>
        /// The path is a saves folder under the working directory and can be set. In Unity it is
        /// read-only and chosen per platform.
        /// </summary>
        static string dataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "saves");
        public static string persistentDataPath { get { return dataPath; } set { dataPath = value; } }
        /// <summary>
        /// Only logs the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        /// <summary>
        /// Fixed values that can be written; Unity's Screen.width and height are read-only and
        /// report the real resolution.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }
    public static class Input
    {
        static Touch[] current = new Touch[0];
        public static bool multiTouchEnabled = true;
        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= current.Length) throw new ArgumentException("Index out of bounds.");
            return current[index];
        }
        /// <summary>
        /// Touches exist only as given here and stay until replaced, while Unity refreshes them
        /// from the device every frame.
        /// </summary>
        public static void SetTouches(params Touch[] list) { current = list ?? new Touch[0]; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parentT)
                    foreach (var c in t.gameObject.components) if (c is Rigidbody2D r && !r.destroyed) return r;
                return null;
            }
        }
        internal virtual Vector2 Size { get { return Vector2.zero; } }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// These values are only stored: no body falls or moves by physics here, unlike in Unity.
        /// </summary>
        public bool isKinematic;
        public float gravityScale = 1f;
    }
}
