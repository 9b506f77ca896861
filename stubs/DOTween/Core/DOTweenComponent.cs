// Stand-in for the DOTween tween library (Demigiant), which is not on this machine: own plain
// working code. The updater: one script on the "[DOTween]" object steps every running tween by
// the frame's scaled time.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent s_Instance;
        static readonly List<Tween> s_Tweens = new List<Tween>();
        internal static bool s_Updating;
        internal static readonly List<Exception> s_Errors = new List<Exception>();

        /// <summary>Registers a new tween, making the updater the first time (and after the engine's reset destroyed it).</summary>
        internal static void Add(Tween tween)
        {
            if (s_Instance == null)
            {
                KillAll();
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<DOTweenComponent>();
            }
            s_Tweens.Add(tween);
        }

        static void KillAll()
        {
            foreach (Tween t in s_Tweens) t.DoKill();
            s_Tweens.Clear();
        }

        /// <summary>Runs the action on each running tween, outside sequences, whose target is the given object.</summary>
        internal static int ForTarget(object target, Action<Tween> action)
        {
            int count = 0;
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.m_Active && t.m_Parent == null && t.m_Target != null && ReferenceEquals(t.m_Target, target))
                {
                    action(t);
                    count++;
                }
            }
            return count;
        }

        void Update()
        {
            if (s_Instance != this) return;
            float dt = Time.deltaTime;
            s_Updating = true;
            try
            {
                // Tweens made during this pass start on the next update; killed ones are skipped.
                foreach (Tween t in s_Tweens.ToArray())
                {
                    if (t.m_Active && t.m_Parent == null) t.Step(dt);
                }
            }
            finally
            {
                s_Updating = false;
                s_Tweens.RemoveAll(t => !t.m_Active || t.m_Parent != null);
            }
            if (s_Errors.Count == 0) return;
            Exception[] errors = s_Errors.ToArray();
            s_Errors.Clear();
            if (errors.Length == 1) ExceptionDispatchInfo.Capture(errors[0]).Throw();
            throw new AggregateException(errors);
        }

        // The engine's reset destroys the updater: the tweens go with it.
        void OnDestroy()
        {
            if (s_Instance == this) KillAll();
        }
    }
}
