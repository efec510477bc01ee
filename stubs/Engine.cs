// Stand-in for the engine core (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, Collider2D, coroutines, Time, Debug, Application and friends) and for the
// engine's own frame loop, which SceneManager runs here: no rendering, only the scene tree, the
// messages the scripts receive, coroutines, circle triggers and tweens, stepped 0.02 s at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, this Object has no == override, so a destroyed object still compares unequal
    /// to null; only its activeInHierarchy turning false shows it is gone.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>Copies a GameObject tree (or the tree of a component's GameObject) with its
        /// components' fields; references into the copied tree point at the copies. The copy starts at
        /// the scene's top level and wakes at once if active; Start waits for the next step.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = SceneManager.CloneTree(source, map);
            // Every declared field is copied, private ones too, and a List field ends up shared
            // with the original; Unity's Instantiate copies only serialized fields and gives the
            // copy its own lists.
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    SceneManager.CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            SceneManager.roots.Add(copy);
            if (copy.activeSelf) SceneManager.Activate(copy);
            return (T)map[original];
        }

        /// <summary>Takes effect at the end of the step; the object gets no more messages from now.</summary>
        public static void Destroy(Object obj)
        {
            GameObject g = obj as GameObject;
            // A component passed here is ignored, unlike Unity, which removes that component from
            // its GameObject.
            if (g == null) return;
            foreach (Transform t in g.GetComponentsInChildren<Transform>(true)) t.gameObject.destroying = true;
            // No OnDisable or OnDestroy is sent when the object is removed, unlike Unity, which
            // sends both.
            SceneManager.pendingDestroy.Add(g);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool alive = true;
        internal bool destroying;
        bool active = true;

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            SceneManager.roots.Add(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            Attach(transform);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            if (c is Transform t) transform = t;
            components.Add(c);
            SceneManager.Register(c);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return alive && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) SceneManager.Activate(this);
            // Deactivation here only stops coroutines; Unity also sends OnDisable to the scripts
            // that go inactive.
            if (was && !activeInHierarchy) SceneManager.Deactivate(this);
        }

        internal void SetActiveQuietly(bool value) { active = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour mb) SceneManager.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (Component c in g.components)
                if (c is T t) found.Add(t);
            foreach (Transform child in g.transform.children)
                Collect(child.gameObject, includeInactive, found);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled sends no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<SceneManager.Routine> routines = new List<SceneManager.Routine>();

        /// <summary>Runs the routine to its first yield at once; it ends with StopAllCoroutines or when
        /// the object is deactivated or destroyed.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return;
            }
            var r = new SceneManager.Routine { owner = this, body = routine };
            routines.Add(r);
            SceneManager.routines.Add(r);
            SceneManager.Resume(r);
        }

        public void StopAllCoroutines()
        {
            foreach (var r in routines) r.done = true;
            routines.Clear();
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentTransform; } }

        internal Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else SceneManager.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else SceneManager.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (!was && gameObject.activeInHierarchy) SceneManager.Activate(gameObject);
            if (was && !gameObject.activeInHierarchy) SceneManager.Deactivate(gameObject);
        }
    }

    public class RectTransform : Transform { }

    /// <summary>A circle trigger: radius and offset in the object's own units, scaled with it.</summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public Vector2 offset;

        internal Vector3 center { get { return transform.TransformPoint(offset); } }

        internal float worldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate { }

    public static class Time
    {
        internal static double now;
        internal static double realNow;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)now; } }
        /// <summary>
        /// This advances a fixed 0.02 s per Step, not with the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)realNow; } }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here; Unity gives true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        /// <summary>Where saved data lives; the setter is the stand-in's own, for tests.</summary>
        public static string persistentDataPath { get; set; } =
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "survival-shooter");
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the machine name, unlike Unity, which gives an identifier string of the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json writes public properties as well as fields and needs no [Serializable]
        /// on a nested class, unlike Unity's JsonUtility, which writes only serialized fields.
        /// </summary>
        static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return System.Text.Json.JsonSerializer.Deserialize<T>(json, options); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The engine's part: loads a scene tree and runs its frames. Stand-in only.</summary>
    public static class SceneManager
    {
        public const float FrameTime = 0.02f;

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal bool done;
            internal bool fixedStep;
            internal double until;
            internal long tick;
        }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Collider2D> colliders = new List<Collider2D>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<GameObject> pendingDestroy = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static long tick;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Drops the old scene, then wakes root (built inactive) as a scene load does.</summary>
        public static void LoadScene(GameObject root)
        {
            roots.Clear();
            behaviours.Clear();
            colliders.Clear();
            routines.Clear();
            pendingDestroy.Clear();
            touching.Clear();
            LeanTween.Reset();
            Time.timeScale = 1f;
            Time.now = 0;
            roots.Add(root);
            foreach (Component c in root.GetComponentsInChildren<Component>(true)) Register(c);
            root.SetActiveQuietly(false);
            root.SetActive(true);
        }

        public static void Advance(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Step();
        }

        /// <summary>One frame: Start, FixedUpdate and triggers, Update, coroutines, tweens, Destroy.</summary>
        public static void Step()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.realNow += FrameTime;
            RunStarts();
            // FixedUpdate runs exactly once per Step while timeScale is above zero; Unity runs it
            // as often as the fixed timestep fits into the scaled time, so at timeScale 0.5 it
            // runs on about every other frame.
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Triggers();
                ResumeAll(true);
            }
            RunStarts();
            Send("Update");
            ResumeAll(false);
            LeanTween.Step(Time.deltaTime);
            foreach (GameObject g in pendingDestroy.ToArray()) DestroyNow(g);
            pendingDestroy.Clear();
        }

        internal static List<T> FindAll<T>()
        {
            var found = new List<T>();
            foreach (GameObject g in roots.ToArray()) found.AddRange(g.GetComponentsInChildren<T>());
            return found;
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb && !behaviours.Contains(mb)) behaviours.Add(mb);
            if (c is Collider2D col && !colliders.Contains(col)) colliders.Add(col);
        }

        static bool Live(Component c) { return c.gameObject.activeInHierarchy && !c.gameObject.destroying; }

        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb) Wake(mb);
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled) Call(mb, "OnEnable");
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (MonoBehaviour mb in g.GetComponentsInChildren<MonoBehaviour>(true)) mb.StopAllCoroutines();
        }

        static void DestroyNow(GameObject g)
        {
            if (!g.alive) return;
            Transform[] tree = g.GetComponentsInChildren<Transform>(true);
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            else roots.Remove(g);
            foreach (Transform t in tree)
            {
                t.gameObject.alive = false;
                LeanTween.cancel(t.gameObject);
                foreach (Component c in t.gameObject.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        mb.StopAllCoroutines();
                        behaviours.Remove(mb);
                    }
                    if (c is Collider2D col) colliders.Remove(col);
                }
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !mb.awoken || !mb.enabled || !Live(mb)) continue;
                mb.started = true;
                Call(mb, "Start");
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.enabled && Live(mb)) Call(mb, message);
        }

        /// <summary>Each pair of enabled circles that starts to overlap tells the scripts on both
        /// GameObjects, each with the other collider.</summary>
        static void Triggers()
        {
            // Every overlapping pair fires here, with no Rigidbody2D or isTrigger needed and no
            // OnTriggerStay2D or OnTriggerExit2D; in Unity, Collider2D is not itself a circle, and
            // a trigger needs isTrigger set and a Rigidbody2D on one of the pair.
            var live = colliders.Where(c => c.enabled && Live(c)).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (Vector3.Distance(a.center, b.center) >= a.worldRadius + b.worldRadius) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (!a.enabled || !b.enabled || !Live(a) || !Live(b)) continue;
                foreach (Component c in a.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && !a.gameObject.destroying) Call(mb, "OnTriggerEnter2D", b);
                foreach (Component c in b.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && !b.gameObject.destroying) Call(mb, "OnTriggerEnter2D", a);
            }
        }

        static void ResumeAll(bool fixedStep)
        {
            long start = ++tick;
            foreach (Routine r in routines.ToArray())
            {
                if (r.done || r.fixedStep != fixedStep || r.tick >= start) continue;
                if (!fixedStep && Time.now < r.until - 1e-4) continue;
                if (!Live(r.owner)) continue;
                Resume(r);
            }
            routines.RemoveAll(r => r.done);
        }

        internal static void Resume(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                r.done = true;
                r.owner.routines.Remove(r);
                return;
            }
            r.tick = tick;
            r.fixedStep = r.body.Current is WaitForFixedUpdate;
            r.until = r.body.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        static void Call(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), message);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        /// <summary>The message method on the class or its base classes, private or public.</summary>
        static MethodInfo Find(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            messages[(type, message)] = found;
            return found;
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var t = (Transform)Activator.CreateInstance(source.transform.GetType());
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            var copy = new GameObject(source.name, t);
            copy.SetActiveQuietly(source.activeSelf);
            map[source] = copy;
            map[source.transform] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.parentTransform = t;
                t.children.Add(cg.transform);
            }
            return copy;
        }

        /// <summary>Copies the fields a script or component declares; references into the copied tree
        /// are pointed at the copies, arrays are copied.</summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
