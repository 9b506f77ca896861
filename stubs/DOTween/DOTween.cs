// Stand-in for the DOTween tween library (Demigiant), which is not on this machine: own plain
// working code. The entry class, and the settings and controls as extension methods that, as
// DOTween's do, ignore a null or killed tween.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>A new empty sequence; it starts playing on the next update.</summary>
        public static Sequence Sequence() => new Sequence();

        /// <summary>Kills the running tweens (not those inside sequences) whose target is the given object.</summary>
        public static int Kill(object targetOrId) => DOTweenComponent.ForTarget(targetOrId, t => t.DoKill());
    }

    public static class TweenSettingsExtensions
    {
        internal static bool Ok(Tween t) => t != null && t.m_Active;

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (Ok(t)) t.m_AutoKill = autoKillOnCompletion;
            return t;
        }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (Ok(t)) t.m_Loops = loops < 0 ? -1 : Math.Max(1, loops);
            return t;
        }

        /// <summary>The object that DOTween.Kill and DOKill find the tween by.</summary>
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (Ok(t)) t.m_Target = target;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (Ok(t)) t.m_Ease = ease;
            return t;
        }

        /// <summary>A wait before the first loop only.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (Ok(t)) t.m_Delay = t.m_DelayLeft = Math.Max(0, delay);
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Ok(t)) t.m_OnComplete = action;
            return t;
        }

        /// <summary>Runs when the tween, played backwards, gets back to its start.</summary>
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Ok(t)) t.m_OnRewind = action;
            return t;
        }

        /// <summary>At the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t) => Add(s, -1, t, null);

        /// <summary>At the time of the last tween, callback or interval added.</summary>
        public static Sequence Join(this Sequence s, Tween t) => Add(s, Ok(s) ? s.LastAt : 0, t, null);

        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => Add(s, atPosition, t, null);

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => Add(s, -1, null, callback);

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => Add(s, atPosition, null, callback);

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (Ok(s)) s.AddInterval(interval);
            return s;
        }

        // A negative time means the end of the sequence.
        static Sequence Add(Sequence s, float at, Tween t, TweenCallback callback)
        {
            if (Ok(s)) s.Add(at < 0 ? s.m_Duration : at, t, callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween
        {
            if (TweenSettingsExtensions.Ok(t)) t.m_Playing = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (TweenSettingsExtensions.Ok(t)) t.DoPlay();
            return t;
        }

        public static void PlayForward(this Tween t)
        {
            if (!TweenSettingsExtensions.Ok(t)) return;
            t.m_Backwards = false;
            t.DoPlay();
        }

        /// <summary>Plays back to the start, where OnRewind runs.</summary>
        public static void PlayBackwards(this Tween t)
        {
            if (!TweenSettingsExtensions.Ok(t)) return;
            t.m_Backwards = true;
            t.DoPlay();
        }

        /// <summary>Jumps to the end: the callbacks on the way and OnComplete run.</summary>
        public static void Complete(this Tween t)
        {
            if (TweenSettingsExtensions.Ok(t)) t.DoComplete();
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (!TweenSettingsExtensions.Ok(t)) return;
            if (complete) t.DoComplete();
            t.DoKill();
        }
    }
}
