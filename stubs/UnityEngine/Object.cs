// Stand-in for the Unity engine (no engine on this machine): UnityEngine.Object with Unity's
// "fake null" (a destroyed object == null and converts to false), Destroy (deferred to the end of
// the frame), Instantiate (deep copy of a hierarchy with references remapped to the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        internal int m_id = ++s_nextId;
        internal bool m_destroyed;
        string m_name = "";

        public virtual string name { get => m_name; set => m_name = value ?? ""; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => m_id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        /// Deferred to the end of the current frame (or t seconds of scaled time later), as in Unity.
        public static void Destroy(Object obj, float t = 0f) => EngineLoop.QueueDestroy(obj, t);
        /// <summary>
        /// Does nothing in this stub. In Unity it keeps the target's root object from being
        /// destroyed when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, true, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, true, position, rotation);
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, true, null, null);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, true, position, rotation);

        internal Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.m_id = ++s_nextId; o.m_destroyed = false; return o; }
        /// Called on a fresh copy: drops the engine's own per-instance state (lists, clocks, owners).
        internal virtual void ResetCopy() { }
    }

    /// Object.Instantiate: copies a GameObject hierarchy (or a plain asset) and points every reference
    /// into the original hierarchy at its copy, in fields of scripts, arrays, lists and [Serializable] objects.
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new();
        static readonly MethodInfo s_memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null)
            {
                // A plain asset is copied member by member here, so its arrays, lists and other
                // reference fields stay shared between the original and the copy. Unity gives the
                // copy of an asset such as a ScriptableObject its own copies of its serialized
                // fields.
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                copy.ResetCopy();
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            var croot = CopyTree(root, map, pairs);
            foreach (var (from, to) in pairs) RemapFields(to, map);
            croot.name = root.name + "(Clone)";
            var ot = root.transform; var ct = croot.transform;
            Vector3 wpos = pos ?? ot.position; Quaternion wrot = rot ?? ot.rotation;
            ct.m_parent = parent;
            if (parent != null) parent.m_children.Add(ct); else EngineLoop.s_roots.Add(croot);
            if (pos.HasValue || worldStays) { ct.position = wpos; ct.rotation = wrot; }
            if (croot.activeInHierarchy) EngineLoop.Activate(croot);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, false) { m_activeSelf = src.m_activeSelf };
            map[src] = go;
            foreach (var c in src.m_components)
            {
                var cc = (Component)c.ShallowCopy();
                cc.m_gameObject = go;
                cc.ResetCopy();
                go.m_components.Add(cc);
                map[c] = cc;
                if (!(c is Transform)) pairs.Add((c, cc));
            }
            go.m_transform = (Transform)map[src.m_transform];
            foreach (var child in src.m_transform.m_children)
            {
                var cg = CopyTree(child.gameObject, map, pairs);
                cg.m_transform.m_parent = go.m_transform;
                go.m_transform.m_children.Add(cg.m_transform);
            }
            return go;
        }

        static FieldInfo[] Fields(Type t)
        {
            if (s_fields.TryGetValue(t, out var f)) return f;
            var l = new List<FieldInfo>();
            for (var b = t; b != null && b != typeof(object); b = b.BaseType)
            {
                if (b == typeof(Object) || b == typeof(Component) || b == typeof(Behaviour) || b == typeof(MonoBehaviour) || b == typeof(Transform)) continue;
                foreach (var fi in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!fi.FieldType.IsValueType && fi.FieldType != typeof(string)) l.Add(fi);
            }
            return s_fields[t] = l.ToArray();
        }

        static void RemapFields(object o, Dictionary<object, object> map)
        {
            foreach (var f in Fields(o.GetType()))
            {
                var v = f.GetValue(o);
                var n = Remap(v, map);
                if (!ReferenceEquals(v, n)) f.SetValue(o, n);
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : v;
            var t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || t.IsPointer) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                map[v] = na;
                var et = t.GetElementType();
                if (!et.IsPrimitive && !et.IsEnum && et != typeof(string))
                    for (int i = 0; i < na.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var e in (IList)v) nl.Add(Remap(e, map));
                return nl;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in (IDictionary)v) nd[Remap(e.Key, map)] = Remap(e.Value, map);
                return nd;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                var n = s_memberwise.Invoke(v, null);
                map[v] = n;
                RemapFields(n, map);
                return n;
            }
            return v;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.m_transform;
        public override string name { get => m_gameObject != null ? m_gameObject.name : base.name; set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; } }

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => m_gameObject.GetComponentInParent<T>(includeInactive);
        public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_gameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => m_gameObject.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => m_gameObject.SendMessage(methodName, options);
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb && mb.m_awoken && !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy)
                    EngineLoop.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => m_enabled && !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Only the one-type constructor exists here. Unity's RequireComponent also takes two or
        /// three types, kept in m_Type1 and m_Type2.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
