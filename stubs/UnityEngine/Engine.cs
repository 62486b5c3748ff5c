// Stand-in for Unity: the player loop that the Unity player runs — scene list, life cycle, coroutines,
// pointer events, end-of-frame destruction — and the printed trace that stands for the renderer and speakers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static float FrameStep = 1f / 60f;
        public static float CameraAspect = 16f / 9f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object o, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour mb, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static bool building;

        public static void Trace(string line)
        {
            Out?.WriteLine($"[{Time.time:0.000}] {line}");
        }

        /// <summary>Forgets the whole scene and clock, as a fresh start of the player.</summary>
        public static void Reset()
        {
            scene.Clear(); destroyQueue.Clear(); routines.Clear(); invokes.Clear(); pending.Clear();
            building = false;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
            Input.Reset(); Camera.mainCamera = null; CameraAspect = 16f / 9f; PlayerPrefs.values = null;
        }

        /// <summary>While a scene is being built, Awake and OnEnable wait until the whole scene stands.</summary>
        public static void BeginBuild() => building = true;
        public static void EndBuild()
        {
            building = false;
            var list = pending.ToList(); pending.Clear();
            foreach (var mb in list) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void AddToScene(GameObject go) { go.inScene = true; scene.Add(go); }

        internal static bool IsEnginePart(Type t) =>
            t.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
            && t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component);

        internal static void Added(MonoBehaviour mb)
        {
            if (!mb.gameObject.inScene) return;
            if (building) pending.Add(mb);
            else if (mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null, false);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.inScene) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (building) { if (!pending.Contains(mb)) pending.Add(mb); }
                else Wake(mb);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null, false);
                StopRoutines(mb);
            }
        }

        internal static void StopRoutines(MonoBehaviour mb) { foreach (var c in routines.Where(c => c.owner == mb)) c.done = true; }

        // ---- reflection calls, as Unity's messages ----
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).ToList();
                m = all.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault();
            }
            return methods[(type, name, withArg)] = m;
        }

        /// <summary>Calls a method by name; an exception is logged as Unity does and does not stop the frame.</summary>
        internal static bool Call(Component c, string name, object arg, bool message)
        {
            var m = FindMethod(c.GetType(), name, arg != null);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                var r = m.Invoke(m.IsStatic ? null : c, args);
                // Only Start, or a call with message set, becomes a coroutine. Send always passes
                // false, so an OnTriggerEnter or OnCollisionEnter written as a coroutine never
                // runs its body here, whereas Unity runs it as a coroutine.
                if (r is IEnumerator e && c is MonoBehaviour mb && (name == "Start" || message)) StartRoutine(mb, e, name);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
            return true;
        }

        internal static void LogException(Exception ex) => Trace($"ERROR {ex.GetType().Name}: {ex.Message} at {ex.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, name = name, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.endOfFrame = false; c.resumeAt = -1;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception ex) { LogException(ex); c.done = true; return; }
            if (!more) c.done = true;
            else if (c.routine.Current is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            else if (c.routine.Current is WaitForEndOfFrame) c.endOfFrame = true;
            else c.nullFrame = Time.frameCount;
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            foreach (var c in routines.ToList())
                if (!c.done && due(c) && !c.owner.destroyed) Step(c);
            routines.RemoveAll(c => c.done);
        }

        // ---- the frame ----
        static IEnumerable<MonoBehaviour> Live() => scene.ToList()
            .Where(g => !g.destroyed && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
            .Where(mb => !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy);

        public static void Frame()
        {
            if (building) EndBuild();
            Time.frameCount++;
            // The delta is always FrameStep times timeScale, whereas in Unity it is the measured
            // frame time.
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (!inv.mb.destroyed) Call(inv.mb, inv.name, null, false);
            }

            StartNew();
            // Physics moves once per frame by the frame's delta rather than in Unity's fixed
            // timesteps, and no FixedUpdate message is ever sent.
            Physics2D.Step(Time.deltaTime);
            Input.SendMouseEvents();
            StartNew();
            foreach (var mb in Live().Where(m => m.started).ToList()) Call(mb, "Update", null, false);
            // A WaitForSeconds may resume up to 1e-5 s early, so float sums of FrameStep do not
            // push it a frame late as they could with an exact comparison.
            Resume(c => c.endOfFrame == false && c.nullFrame != Time.frameCount && (c.resumeAt < 0 || c.resumeAt <= Time.time + 1e-5f));
            foreach (var mb in Live().Where(m => m.started).ToList()) Call(mb, "LateUpdate", null, false);
            Resume(c => c.endOfFrame);

            foreach (var d in destroyQueue.Where(d => d.at <= Time.time + 1e-5f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.o);
            }
        }

        static void StartNew()
        {
            foreach (var mb in Live().Where(m => !m.started).ToList()) { mb.started = true; Call(mb, "Start", null, false); }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames; i++) Frame();
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                Trace($"Destroy {go.name}");
                foreach (var t in go.transform.Descendants().Reverse().ToList())
                {
                    if (t.gameObject.activeInHierarchy) Deactivate(t.gameObject);
                    foreach (var c in t.gameObject.components.ToList()) { if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null, false); c.destroyed = true; }
                    t.gameObject.destroyed = true;
                    scene.Remove(t.gameObject);
                }
                go.transform.parent = null;
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb) { StopRoutines(mb); if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null, false); }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        /// <summary>Unloads the scene: everything not kept by DontDestroyOnLoad goes.</summary>
        internal static void Unload()
        {
            foreach (var go in scene.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
            destroyQueue.Clear();
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = CloneTree(src.transform, null, map);
            copy.gameObject.name = src.name + "(Clone)";
            copy.position = position; copy.rotation = rotation;
            foreach (var pair in map.Where(p => p.Key is MonoBehaviour || (p.Key is Component && !(p.Key is Transform))))
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            var all = copy.Descendants().Select(t => t.gameObject).ToList();
            foreach (var g in all) AddToScene(g);
            Trace($"Instantiate {copy.gameObject.name}");
            foreach (var g in all) foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Added(mb);
            return original is GameObject ? copy.gameObject : (Object)map[original];
        }

        static Transform CloneTree(Transform t, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(t.gameObject.name, false) { tag = t.gameObject.tag, active = t.gameObject.active };
            map[t.gameObject] = g; map[t] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = t.localPosition; g.transform.localRotation = t.localRotation; g.transform.localScale = t.localScale;
            foreach (var c in t.gameObject.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g; g.components.Add(n); map[c] = n;
            }
            foreach (var child in t.children.ToList()) CloneTree(child, g.transform, map);
            return g.transform;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Copies every public field of a script, whether serializable or not, and none
                    // of its private ones. Unity copies serialized fields, including
                    // [SerializeField] private ones, and skips [NonSerialized] public ones.
                    if (!engine && !f.IsPublic) continue;
                    object v = f.GetValue(from);
                    if (v != null && map.TryGetValue(v, out var mapped)) v = mapped;
                    else if (v is Array a && !(v is string))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) { var e = na.GetValue(i); if (e != null && map.TryGetValue(e, out var me)) na.SetValue(me, i); }
                        v = na;
                    }
                    f.SetValue(to, v);
                }
        }

        // ---- placeholders for the missing scene and art ----
        internal static void FillPlaceholders(MonoBehaviour mb)
        {
            // Unity leaves an unassigned public reference null. Here, each null GameObject,
            // Transform, engine component, AudioClip or Sprite field gets a new object named after
            // the field.
            foreach (var f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(mb) != null) continue;
                var ft = f.FieldType;
                if (ft == typeof(GameObject)) f.SetValue(mb, new GameObject(f.Name, false));
                else if (ft == typeof(Transform)) f.SetValue(mb, new GameObject(f.Name, false).transform);
                else if (IsEnginePart(ft)) f.SetValue(mb, new GameObject(f.Name, false).GetComponent(ft));
                else if (ft == typeof(AudioClip)) f.SetValue(mb, new AudioClip { name = f.Name });
                else if (ft == typeof(Sprite)) f.SetValue(mb, new Sprite { name = f.Name });
            }
        }

        /// <summary>Trigger physics: the host says one collider entered or left another's.</summary>
        public static void Touch(GameObject a, GameObject b, bool enter)
        {
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            // Passes only a BoxCollider, so the argument is null when the other object has a
            // different collider, whereas Unity passes whichever collider touched.
            Send(a, message, b.GetComponent<BoxCollider>());
            Send(b, message, a.GetComponent<BoxCollider>());
        }

        /// <summary>Collision physics: the host says an object hit another.</summary>
        public static void Collide(GameObject a, GameObject b) => Send(a, "OnCollisionEnter", new Collision { gameObject = b });

        /// <summary>An engine message (pointer, trigger, collision) to the object's enabled, awake scripts.</summary>
        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.enabled && mb.awoken && !mb.destroyed) Call(mb, message, arg, false);
        }

        /// <summary>The parameter type of the object's receiver of a message that takes one, or null (for the host).</summary>
        public static Type ArgType(GameObject go, string message) => go.components
            .Select(c => FindMethod(c.GetType(), message, true)?.GetParameters()).FirstOrDefault(p => p?.Length == 1)?[0].ParameterType;

        /// <summary>The scene object of that name, active or not (for the host).</summary>
        public static GameObject Named(string name) => scene.FirstOrDefault(g => !g.destroyed && g.name == name);
        public static T Existing<T>(GameObject go) where T : Component => go.components.OfType<T>().FirstOrDefault();
        public static IEnumerable<GameObject> Objects => scene.Where(g => !g.destroyed);
    }
}
