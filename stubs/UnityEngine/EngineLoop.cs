// Stand-in for the Unity engine (no engine on this machine): Time and the frame loop.
// EngineLoop is the stand-in's own API (not Unity's): the start and the tests drive frames with it
// and read what the device would have shown (log, URLs opened, clips played).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        static float s_timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// Simulated: the sum of the frames' unscaled seconds (deterministic, not the wall clock).
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get => s_timeScale; set => s_timeScale = Math.Max(0f, value); }
    }

    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> s_destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        /// Every Debug message since the last Reset (the "OpenURL: ..." lines too).
        public static readonly List<string> Log = new List<string>();
        /// Exceptions thrown by engine-called code (Awake, Start, Update, coroutines, SendMessage...):
        /// Unity logs them and goes on, so does this loop; tests can check the list.
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// Names of the clips played (AudioSource.Play and PlayOneShot) since the last Reset.
        public static readonly List<string> PlayedClips = new List<string>();
        /// The last address given to Application.OpenURL (no browser here).
        public static string LastOpenedURL;
        /// Debug output also goes to the console (default true).
        public static bool EchoLog = true;

        /// The pointer (screen = world space here) behind Input.mousePosition.
        public static void SetPointer(Vector2 screenPosition) => Input.s_mousePosition = screenPosition;

        /// Runs frames of 0.02 s until the given seconds (unscaled) have passed.
        public static void Run(float seconds)
        {
            const float frame = 0.02f;
            while (seconds > 1e-6f)
            {
                float d = seconds < frame + 1e-6f ? seconds : frame;
                Step(d);
                seconds -= d;
            }
        }

        /// One frame: Start, Update, coroutines, animator and audio clocks, then the deferred destroys.
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;
            Time.frameCount++;
            var comps = CollectActive();
            foreach (var c in comps)
                if (c is MonoBehaviour mb && !mb.m_started && mb.isActiveAndEnabled)
                {
                    mb.m_started = true;
                    if (Call(mb, "Start") is System.Collections.IEnumerator e) mb.StartCoroutine(e);
                }
            foreach (var c in comps)
                if (c is MonoBehaviour mb && mb.m_started && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (var co in s_coroutines.ToArray())
                if (!co.m_done && co.Ready) co.Advance();
            s_coroutines.RemoveAll(co => co.m_done);
            foreach (var c in comps)
            {
                if (c is Animator a && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
                else if (c is AudioSource s && s.isActiveAndEnabled) s.Advance(seconds);
            }
            var due = s_destroyQueue.FindAll(d => d.at <= Time.time + 1e-5f);
            s_destroyQueue.RemoveAll(d => d.at <= Time.time + 1e-5f);
            foreach (var d in due) DestroyNow(d.obj);
        }

        /// Destroys every object at once; time back to 0 and timeScale 1; PlayerPrefs re-read from
        /// their file next time; asset caches, log, exceptions, played clips and the pointer cleared.
        public static void Reset()
        {
            for (int pass = 0; pass < 5 && s_roots.Count > 0; pass++)
                foreach (var r in s_roots.ToArray()) DestroyNow(r);
            s_roots.Clear();
            s_destroyQueue.Clear();
            s_coroutines.Clear();
            Time.deltaTime = Time.time = Time.realtimeSinceStartup = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            PlayerPrefs.s_cache = null;
            AssetBundle.ClearAll();
            Input.s_mousePosition = Vector3.zero;
            Log.Clear(); Exceptions.Clear(); PlayedClips.Clear();
            LastOpenedURL = null;
        }

        internal static List<Component> CollectActive()
        {
            var l = new List<Component>();
            foreach (var r in s_roots.ToArray()) CollectActive(r, l);
            return l;
        }
        static void CollectActive(GameObject g, List<Component> l)
        {
            if (!g.m_activeSelf || g.m_destroyed) return;
            l.AddRange(g.m_components);
            foreach (var c in g.m_transform.m_children) CollectActive(c.m_gameObject, l);
        }

        // ---- lifecycle ----
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_awoken) { mb.m_awoken = true; Call(mb, "Awake"); }
            if (mb.m_enabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }
        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }
        internal static void Activate(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed && go.activeInHierarchy) Wake(mb);
            foreach (var t in go.m_transform.m_children.ToArray())
                if (t.m_gameObject.m_activeSelf && t.m_gameObject.activeInHierarchy) Activate(t.m_gameObject);
        }
        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                {
                    StopCoroutines(mb);
                    if (mb.m_awoken && mb.m_enabled) Call(mb, "OnDisable");
                }
            foreach (var t in go.m_transform.m_children.ToArray())
                if (t.m_gameObject.m_activeSelf) Deactivate(t.m_gameObject);
        }
        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var c in s_coroutines) if (ReferenceEquals(c.m_owner, mb)) c.m_done = true;
        }

        internal static void QueueDestroy(Object o, float t)
        {
            if (Object.IsNull(o)) return;
            s_destroyQueue.Add((o, Time.time + t));
        }
        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject go)
            {
                var p = go.m_transform.m_parent;
                DestroyTree(go, go.activeInHierarchy);
                // By reference: a destroyed object Equals every other destroyed one (fake null).
                if (p != null) p.m_children.RemoveAll(t => ReferenceEquals(t, go.m_transform)); else s_roots.RemoveAll(g => ReferenceEquals(g, go));
            }
            else if (o is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) EndBehaviour(mb, c.m_gameObject.activeInHierarchy);
                c.m_gameObject.m_components.Remove(c);
                c.m_destroyed = true;
            }
            else o.m_destroyed = true;
        }
        static void DestroyTree(GameObject go, bool active)
        {
            foreach (var c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed) EndBehaviour(mb, active);
            foreach (var t in go.m_transform.m_children.ToArray())
                if (!t.m_gameObject.m_destroyed) DestroyTree(t.m_gameObject, active && t.m_gameObject.m_activeSelf);
            foreach (var c in go.m_components) c.m_destroyed = true;
            go.m_destroyed = true;
        }
        static void EndBehaviour(MonoBehaviour mb, bool active)
        {
            StopCoroutines(mb);
            if (mb.m_awoken && mb.m_enabled && active) Call(mb, "OnDisable");
            if (mb.m_awoken) Call(mb, "OnDestroy");
        }

        // ---- reflection on the scripts' message methods ----
        /// The most-derived declaration (any access) of a parameterless method, as Unity finds it.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return s_methods[(type, name)] = m;
        }
        /// A method for SendMessage: by name along the hierarchy, preferring one whose single
        /// parameter takes the value (or no parameter).
        internal static MethodInfo FindMessage(Type type, string name, object value)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo none = null, one = null;
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0) none = m;
                    else if (ps.Length == 1 && value != null && (ps[0].ParameterType.IsInstanceOfType(value) || (value is IConvertible && ps[0].ParameterType.IsPrimitive))) one = m;
                    else if (ps.Length == 1 && value == null && !ps[0].ParameterType.IsValueType) one ??= m;
                }
                if (one != null || none != null) return one ?? none;
            }
            return null;
        }
        internal static object Call(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name);
            return m == null ? null : Invoke(mb, m, null);
        }
        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
            return null;
        }
        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }
    }
}
