// Stand-in for the DOTween tween library (Demigiant), which is not on this machine: own plain
// working code with only the members the game calls. Tweens run on scaled time, stepped by the
// updater script in DG.Tweening.Core.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>The eases the game uses; OutQuad is the default.</summary>
    public enum Ease { Linear, InFlash, OutQuad }

    public enum LoopType { Restart }

    public delegate void TweenCallback();

    /// <summary>
    /// A timeline of one loop (m_Duration) played m_Loops times (-1: forever) after m_Delay.
    /// m_Position is the time inside the current loop m_Loop.
    /// </summary>
    public abstract class Tween
    {
        internal object m_Target;
        internal Sequence m_Parent;
        internal float m_Duration, m_Delay, m_DelayLeft, m_Position;
        internal int m_Loops = 1, m_Loop;
        internal Ease m_Ease = Ease.OutQuad;
        internal bool m_Active = true, m_Playing = true, m_Backwards, m_AutoKill = true, m_Complete;
        // True at the start of a loop: items placed at time 0 are still to be passed.
        internal bool m_Fresh = true;
        // Changes on every jump (Kill, Complete, Restart), so a pass interrupted by a callback stops.
        internal int m_Stamp;
        internal TweenCallback m_OnComplete, m_OnRewind;

        internal Tween()
        {
            DOTweenComponent.Add(this);
        }

        /// <summary>Moves the timeline from one time to another inside the current loop.</summary>
        internal abstract void Goto(float from, float to, bool inclusive, bool forward, bool callbacks);

        /// <summary>True when the tween has nothing left alive to drive (its target was destroyed).</summary>
        internal virtual bool Dead { get { return IsDestroyed(m_Target); } }

        internal static bool IsDestroyed(object target)
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }

        // During the updater's pass an error in a callback does not stop the other tweens: the
        // updater throws it to the engine at the end of the pass.
        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            if (!DOTweenComponent.s_Updating) { callback(); return; }
            try { callback(); }
            catch (Exception e) { DOTweenComponent.s_Errors.Add(e); }
        }

        internal void Move(float to, bool forward, bool callbacks)
        {
            int stamp = m_Stamp;
            bool inclusive = m_Fresh;
            if (forward) m_Fresh = false;
            Goto(m_Position, to, inclusive, forward, callbacks);
            if (stamp != m_Stamp) return;
            m_Position = to;
            if (!forward && to <= 0) m_Fresh = true;
        }

        /// <summary>One frame of a tween that is not inside a sequence.</summary>
        internal void Step(float dt)
        {
            if (Dead) { DoKill(); return; }
            if (!m_Playing) return;
            int stamp = m_Stamp;
            if (m_Backwards) { StepBack(dt); return; }
            if (m_DelayLeft > 0)
            {
                m_DelayLeft -= dt;
                if (m_DelayLeft > 0) return;
                dt = -m_DelayLeft;
                m_DelayLeft = 0;
            }
            float to = m_Position + dt;
            while (true)
            {
                if (to < m_Duration) { Move(to, true, true); return; }
                Move(m_Duration, true, true);
                if (stamp != m_Stamp) return;
                if (m_Loops >= 0 && m_Loop + 1 >= m_Loops) { Finish(); return; }
                // LoopType.Restart: back to the start values, then on from time 0.
                m_Loop++;
                to -= m_Duration;
                Move(0, false, false);
                if (m_Duration <= 0) return;
            }
        }

        void StepBack(float dt)
        {
            m_Complete = false;
            float to = m_Position - dt;
            while (to < 0 && m_Loop > 0)
            {
                Move(0, false, false);
                m_Loop--;
                Move(m_Duration, true, false);
                to += m_Duration;
            }
            if (to > 0) { Move(to, false, false); return; }
            Move(0, false, false);
            m_Playing = false;
            Call(m_OnRewind);
        }

        void Finish()
        {
            m_Complete = true;
            m_Playing = false;
            int stamp = m_Stamp;
            Call(m_OnComplete);
            if (m_AutoKill && m_Active && stamp == m_Stamp) DoKill();
        }

        internal void DoKill()
        {
            m_Active = false;
            m_Playing = false;
            m_Stamp++;
        }

        /// <summary>Jumps to the end, passing the callbacks on the way (no effect when looping forever).</summary>
        internal void DoComplete()
        {
            if (!m_Active || m_Loops < 0 || m_Complete) return;
            int stamp = ++m_Stamp;
            m_DelayLeft = 0;
            Move(m_Duration, true, true);
            if (stamp != m_Stamp) return;
            m_Loop = Math.Max(0, m_Loops - 1);
            Finish();
        }

        internal void DoRestart()
        {
            if (!m_Active) return;
            m_Stamp++;
            Move(0, false, false);
            m_Loop = 0;
            m_Complete = false;
            m_Backwards = false;
            m_DelayLeft = m_Delay;
            m_Playing = true;
        }

        internal void DoPlay()
        {
            if (m_Backwards ? (m_Position > 0 || m_Loop > 0 || m_Complete) : !m_Complete) m_Playing = true;
        }

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                // Speeds up, with one flash forward and back in the first half.
                case Ease.InFlash: return p < 0.5f ? 0.25f * (float)Math.Sin(2 * Math.PI * p) : (2 * p - 1) * (2 * p - 1);
                default: return p * (2 - p);
            }
        }
    }

    /// <summary>
    /// Drives one value. The start value is read when the tween first plays (after its delay, or
    /// when its sequence reaches it): the startup function reads it and gives the setter, which
    /// takes the eased progress (0 to 1).
    /// </summary>
    public class Tweener : Tween
    {
        readonly Func<Action<float>> m_Startup;
        Action<float> m_Set;

        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            m_Target = target;
            m_Duration = Math.Max(0, duration);
            m_Startup = startup;
        }

        internal override void Goto(float from, float to, bool inclusive, bool forward, bool callbacks)
        {
            float p = m_Duration > 0 ? Math.Clamp(to / m_Duration, 0, 1) : (forward ? 1 : 0);
            try
            {
                if (m_Set == null) m_Set = m_Startup();
                m_Set(Evaluate(m_Ease, p));
            }
            catch (Exception e)
            {
                // The target or its field is gone: the tween dies, as in DOTween's safe mode.
                Debug.LogWarning("DOTween: a tween's target is missing, the tween is killed > " + e.Message);
                DoKill();
            }
        }
    }

    /// <summary>
    /// A timeline of tweens and callbacks. Items are kept in time order; moving forward passes an
    /// item when the playhead reaches its time, moving backward puts the tweens back.
    /// </summary>
    public sealed class Sequence : Tween
    {
        struct Item
        {
            public float At;
            public Tween Tween;
            public TweenCallback Callback;
            public float End { get { return Tween != null ? At + Tween.m_Duration : At; } }
        }

        readonly List<Item> m_Items = new List<Item>();
        float m_LastAt;
        int m_Callbacks;

        internal Sequence()
        {
        }

        internal void Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                if (!tween.m_Active || tween.m_Parent != null) return;
                tween.m_Parent = this;
                tween.m_Playing = false;
            }
            else if (callback == null) return;
            else m_Callbacks++;
            int i = m_Items.Count;
            while (i > 0 && m_Items[i - 1].At > at) i--;
            Item item = new Item { At = at, Tween = tween, Callback = callback };
            m_Items.Insert(i, item);
            m_LastAt = at;
            m_Duration = Math.Max(m_Duration, item.End);
        }

        internal void AddInterval(float interval)
        {
            m_LastAt = m_Duration;
            m_Duration += Math.Max(0, interval);
        }

        internal float LastAt { get { return m_LastAt; } }

        internal override bool Dead
        {
            get
            {
                if (m_Callbacks > 0 || m_Items.Count == 0) return false;
                foreach (Item item in m_Items)
                    if (item.Tween.m_Active && !IsDestroyed(item.Tween.m_Target)) return false;
                return true;
            }
        }

        internal override void Goto(float from, float to, bool inclusive, bool forward, bool callbacks)
        {
            int stamp = m_Stamp;
            if (forward)
            {
                for (int i = 0; i < m_Items.Count; i++)
                {
                    Item item = m_Items[i];
                    float end = item.End;
                    if (item.At > to || end < from || (end == from && !inclusive)) continue;
                    if (item.Tween != null) Child(item.Tween, to - item.At, true);
                    else if (callbacks)
                    {
                        Call(item.Callback);
                        if (stamp != m_Stamp) return;
                    }
                }
            }
            else
            {
                for (int i = m_Items.Count - 1; i >= 0; i--)
                {
                    Item item = m_Items[i];
                    if (item.Tween != null && item.At < from && item.End >= to) Child(item.Tween, to - item.At, false);
                }
            }
        }

        static void Child(Tween tween, float time, bool forward)
        {
            if (!tween.m_Active) return;
            if (IsDestroyed(tween.m_Target)) { tween.DoKill(); return; }
            tween.Goto(tween.m_Position, Math.Clamp(time, 0, tween.m_Duration), false, forward, false);
            tween.m_Position = Math.Clamp(time, 0, tween.m_Duration);
        }
    }
}
