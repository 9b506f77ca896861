// Stand-in for the DOTween tween library (Demigiant), which is not on this machine: own plain
// working code. The shortcuts the game calls; each tween's target is the component it was
// called on, and its start value is read when it starts playing.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // The startup function runs when the tween starts: it reads the start value and gives
        // the setter of the eased progress.
        static Tweener To(Component target, float duration, Func<Action<float>> startup) =>
            new Tweener(target, duration, startup);

        static float L(float from, float to, float p, bool snapping = false)
        {
            float v = from + (to - from) * p;
            return snapping ? (float)Math.Round(v) : v;
        }

        static Vector3 L(Vector3 from, Vector3 to, float p, bool snapping = false) =>
            new Vector3(L(from.x, to.x, p, snapping), L(from.y, to.y, p, snapping), L(from.z, to.z, p, snapping));

        // The end angles reached the short way round from the start angles.
        static Vector3 ShortEnd(Vector3 from, Vector3 to) =>
            new Vector3(from.x + Delta(from.x, to.x), from.y + Delta(from.y, to.y), from.z + Delta(from.z, to.z));

        static float Delta(float from, float to)
        {
            float d = (to - from) % 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }

        // ---- Transform ----

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => { Vector3 s = target.localPosition; return p => target.localPosition = L(s, endValue, p); });

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            To(target, duration, () =>
            {
                float s = target.localPosition.x;
                return p => { Vector3 v = target.localPosition; v.x = L(s, endValue, p); target.localPosition = v; };
            });

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            To(target, duration, () =>
            {
                float s = target.localPosition.y;
                return p => { Vector3 v = target.localPosition; v.y = L(s, endValue, p); target.localPosition = v; };
            });

        /// <summary>Turns the short way round to the given local euler angles.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () =>
            {
                Vector3 s = target.localEulerAngles, e = ShortEnd(s, endValue);
                return p => target.localEulerAngles = p >= 1 ? endValue : L(s, e, p);
            });

        /// <summary>Turns the short way round to the given world euler angles.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () =>
            {
                Vector3 s = target.eulerAngles, e = ShortEnd(s, endValue);
                return p => target.rotation = Quaternion.Euler(p >= 1 ? endValue : L(s, e, p));
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => { Vector3 s = target.localScale; return p => target.localScale = L(s, endValue, p); });

        public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
            To(target, duration, () =>
            {
                float s = target.localScale.x;
                return p => { Vector3 v = target.localScale; v.x = L(s, endValue, p); target.localScale = v; };
            });

        /// <summary>
        /// Shakes the local position through vibrato points a second, each within strength (shrinking
        /// with fadeOut), and ends exactly where it began. Randomness (an angle in DOTween) is not used.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            To(target, duration, () =>
            {
                Vector3 s = target.localPosition;
                int n = Math.Max(2, (int)(vibrato * duration));
                Vector3[] points = new Vector3[n + 1];
                System.Random random = new System.Random(n);
                for (int i = 1; i < n; i++)
                {
                    float k = fadeOut ? 1 - (float)i / n : 1;
                    points[i] = new Vector3(s.x + Shake(random, strength.x * k), s.y + Shake(random, strength.y * k), s.z + Shake(random, strength.z * k));
                }
                points[0] = points[n] = s;
                return p =>
                {
                    int i = Math.Min((int)(p * n), n - 1);
                    target.localPosition = p >= 1 ? s : L(points[i], points[i + 1], p * n - i, snapping);
                };
            });

        static float Shake(System.Random random, float strength) =>
            strength * (float)(random.NextDouble() * 2 - 1);

        /// <summary>Moves to endValue in numJumps hops of jumpPower height, landing on endValue.</summary>
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            int jumps = Math.Max(1, numJumps);
            return To(target, duration, () =>
            {
                Vector3 s = target.localPosition;
                return p =>
                {
                    float f = p * jumps - (float)Math.Floor(p * jumps);
                    Vector3 v = L(s, endValue, p);
                    v.y += jumpPower * 4 * f * (1 - f);
                    target.localPosition = p >= 1 ? endValue : v;
                };
            });
        }

        // ---- RectTransform ----

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            To(target, duration, () =>
            {
                Vector2 s = target.anchoredPosition;
                return p => target.anchoredPosition = new Vector2(L(s.x, endValue.x, p), L(s.y, endValue.y, p));
            });

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            To(target, duration, () =>
            {
                float s = target.anchoredPosition.x;
                return p => { Vector2 v = target.anchoredPosition; v.x = L(s, endValue, p, snapping); target.anchoredPosition = v; };
            });

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            To(target, duration, () =>
            {
                float s = target.anchoredPosition.y;
                return p => { Vector2 v = target.anchoredPosition; v.y = L(s, endValue, p, snapping); target.anchoredPosition = v; };
            });

        // ---- Image ----

        /// <summary>Tweens the colour's alpha (meant as 0 to 1; larger values are not clamped).</summary>
        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            To(target, duration, () =>
            {
                float s = target.color.a;
                return p => { Color c = target.color; c.a = L(s, endValue, p); target.color = c; };
            });

        /// <summary>Tweens the fill amount to endValue clamped to 0..1.</summary>
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float end = Math.Clamp(endValue, 0, 1);
            return To(target, duration, () => { float s = target.fillAmount; return p => target.fillAmount = L(s, end, p); });
        }

        // ---- Component: the running tweens (not inside sequences) whose target is this component ----

        public static int DOKill(this Component target) =>
            DOTween.Kill(target);

        public static int DOPause(this Component target) =>
            DOTweenComponent.ForTarget(target, t => t.m_Playing = false);

        /// <summary>Back to the start values and playing again, delay included.</summary>
        public static int DORestart(this Component target) =>
            DOTweenComponent.ForTarget(target, t => t.DoRestart());
    }
}
