// Stand-in for the Unity engine (no engine on this machine): MonoBehaviour (coroutines, print) and
// the yield instructions. The frame loop that drives them is EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started;

        internal override void ResetCopy() { m_awoken = false; m_started = false; }

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_gameObject == null || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = this };
            co.m_stack.Push(routine);
            EngineLoop.s_coroutines.Add(co);
            co.Advance();
            return co;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// A running coroutine: a stack of nested IEnumerators; resumes in a later frame's coroutine phase.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        internal int m_resumeFrame;
        internal float m_resumeTime;
        internal Coroutine m_waitFor;

        internal bool Ready => Time.frameCount >= m_resumeFrame && Time.time >= m_resumeTime - 1e-5f && (m_waitFor == null || m_waitFor.m_done);

        internal void Advance()
        {
            m_waitFor = null;
            m_resumeTime = 0;
            while (!m_done)
            {
                if (m_stack.Count == 0) { m_done = true; return; }
                var e = m_stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { EngineLoop.Report(ex); m_done = true; return; }
                if (!more) { m_stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator inner) { m_stack.Push(inner); continue; }
                // Any yielded value other than an IEnumerator, WaitForSeconds or Coroutine only
                // waits until the next frame here. Unity also holds a coroutine on other
                // instructions, such as an AsyncOperation, until they complete.
                m_resumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) m_resumeTime = Time.time + w.m_Seconds;
                else if (y is Coroutine c) m_waitFor = c;
                return;
            }
        }
    }
}
