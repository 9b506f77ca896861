// Stand-in for the Unity engine (no engine on this machine): GameObject with its components,
// activation (Awake/OnEnable/OnDisable through EngineLoop), Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            if (!register) return;
            m_transform = new Transform { m_gameObject = this };
            m_components.Add(m_transform);
            EngineLoop.s_roots.Add(this);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (var g = this; g != null; g = g.m_transform.m_parent?.m_gameObject)
                    if (!g.m_activeSelf) return false;
                return !m_destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            EngineLoop.HierarchyChanged(this, was);
        }

        /// Unity's rule: among active objects; "a/b/c" finds "a" anywhere (a leading "/" means a root),
        /// then children by name.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rootOnly = name[0] == '/';
            var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            GameObject first = null;
            foreach (var r in EngineLoop.s_roots.ToArray())
            {
                first = rootOnly ? (r.m_activeSelf && r.name == parts[0] ? r : null) : FindActive(r, parts[0]);
                if (first != null) break;
            }
            if (first == null) return null;
            if (parts.Length == 1) return first;
            var t = first.m_transform.Find(parts[1]);
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }
        static GameObject FindActive(GameObject g, string name)
        {
            if (!g.m_activeSelf || g.m_destroyed) return null;
            if (g.name == name) return g;
            foreach (var c in g.m_transform.m_children)
            {
                var f = FindActive(c.m_gameObject, name);
                if (f != null) return f;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // This stub throws InvalidOperationException when the GameObject has already been
            // destroyed, whereas Unity throws its own MissingReferenceException for any use of a
            // destroyed object.
            if (m_destroyed) throw new InvalidOperationException("AddComponent on a destroyed GameObject " + name);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_transform is RectTransform)) ReplaceTransform();
                return m_transform;
            }
            if (type.IsAbstract) { Debug.LogError("Cannot add component of abstract type " + type.Name); return null; }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) EngineLoop.Wake(mb);
            return c;
        }

        /// RectTransform replaces the plain Transform in place (same parent, children and sibling slot).
        internal void ReplaceTransform()
        {
            var old = m_transform;
            var rt = new RectTransform
            {
                m_gameObject = this, m_parent = old.m_parent, m_children = old.m_children,
                m_localPosition = old.m_localPosition, m_localRotation = old.m_localRotation, m_localScale = old.m_localScale
            };
            foreach (var c in rt.m_children) c.m_parent = rt;
            if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
            m_components[m_components.IndexOf(old)] = rt;
            m_transform = rt;
            old.m_destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_components) if (c is T t && !c.m_destroyed) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in m_components) if (c is T t && !c.m_destroyed) l.Add(t);
            return l.ToArray();
        }
        public Component[] GetComponents(Type type)
        {
            var l = new List<Component>();
            foreach (var c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) l.Add(c);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var a = GetComponentsInChildren<T>(includeInactive);
            return a.Length > 0 ? a[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, includeInactive, l);
            return l.ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var l = new List<Component>();
            Collect(this, includeInactive, l);
            l.RemoveAll(c => !type.IsInstanceOfType(c));
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> l)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (var c in g.m_components) if (c is T t && !c.m_destroyed) l.Add(t);
            foreach (var ch in g.m_transform.m_children) if (!ch.m_gameObject.m_destroyed) Collect(ch.m_gameObject, includeInactive, l);
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = m_transform; t != null; t = t.m_parent)
                if (includeInactive || t.m_gameObject.activeInHierarchy)
                    foreach (var c in t.m_gameObject.m_components) if (c is T x && !c.m_destroyed) return x;
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        /// Unity's rule: calls the method (any access, inherited too) on every MonoBehaviour of this
        /// object; a method with no parameter ignores the value; nothing is sent to an inactive object.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.m_destroyed) continue;
                var m = EngineLoop.FindMessage(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                var ps = m.GetParameters();
                EngineLoop.Invoke(mb, m, ps.Length == 0 ? null : new[] { value == null || ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType) });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
