// Stand-in for the Unity engine (no engine on this machine): Transform and RectTransform.
// Plain on purpose: position = parent's position + localPosition (rotation and scale do not move
// children), rotation = parent's rotation * localRotation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal override void ResetCopy() { m_parent = null; m_children = new List<Transform>(); }

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Vector3 position
        {
            // Unity passes localPosition through the parent's rotation and scale, so world
            // positions here match Unity only while every ancestor has identity rotation and unit
            // scale.
            get => m_parent == null ? m_localPosition : m_parent.position + m_localPosition;
            set => m_localPosition = m_parent == null ? value : value - m_parent.position;
        }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Quaternion rotation
        {
            get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }

        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent)) return;
            for (var a = p; a != null; a = a.m_parent)
                if (a == this) { Debug.LogError("SetParent: a transform cannot be parented under itself or its child"); return; }
            var go = m_gameObject;
            bool was = go.activeInHierarchy;
            Vector3 wp = position; Quaternion wr = rotation;
            if (m_parent != null) m_parent.m_children.Remove(this); else EngineLoop.s_roots.Remove(go);
            m_parent = p;
            if (p != null) p.m_children.Add(this); else EngineLoop.s_roots.Add(go);
            if (worldPositionStays) { position = wp; rotation = wr; }
            EngineLoop.HierarchyChanged(go, was);
        }

        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];
        IList Siblings() => m_parent != null ? (IList)m_parent.m_children : EngineLoop.s_roots;
        object Me() => m_parent != null ? this : (object)m_gameObject;
        public void SetAsLastSibling()
        {
            var s = Siblings(); var me = Me();
            s.Remove(me);
            s.Add(me);
        }

        /// A child by name, or a "a/b" path of children; inactive children are found too.
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.m_children) if (c.name == part && !c.m_destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        /// <summary>
        /// Walks a copy of the child list, so reparenting a child during the loop changes nothing
        /// here. Unity's enumerator reads GetChild by index on the live list, so the same loop
        /// there skips a child.
        /// </summary>
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        internal Vector2 m_sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get => m_sizeDelta; set => m_sizeDelta = value; }
        public Vector2 anchoredPosition
        {
            get => new Vector2(m_localPosition.x, m_localPosition.y);
            set => m_localPosition = new Vector3(value.x, value.y, m_localPosition.z);
        }
        /// <summary>
        /// Uses sizeDelta alone. In Unity the rect's size is sizeDelta plus the anchors' spread
        /// times the parent's size, which matches this only when the anchors meet.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * m_sizeDelta.x, -pivot.y * m_sizeDelta.y, m_sizeDelta.x, m_sizeDelta.y);
    }
}
