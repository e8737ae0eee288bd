// Stand-in for DOTween (DG.Tweening): tween settings, controls and the Transform/SpriteRenderer
// shortcuts. Written from the game's calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// These settings write straight into the tween's fields at any moment, and none of them starts
    /// playback. DOTween ignores some settings, such as SetLoops and SetDelay, once a tween has
    /// started. That check is not made here, so changing them mid-run alters the running timeline.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => Set(t, x => x.ease = ease);
        public static T SetDelay<T>(this T t, float delay) where T : Tween => Set(t, x => x.delay = delay);
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween => Set(t, x => x.autoKill = autoKillOnCompletion);
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.onComplete = action);
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.onUpdate = action);
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.onRewind = action);

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        private static T Set<T>(T t, Action<Tween> set) where T : Tween
        {
            set(t);
            return t;
        }
    }

    // A tween nested in a Sequence is driven by it and ignores these controls, as in DOTween.
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && !t.killed && t.parent == null && !t.completed)
            {
                t.playing = true;
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null)
            {
                t.playing = false;
            }
            return t;
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || t.killed || t.parent != null)
            {
                return;
            }
            t.Rewind();
            t.time = includeDelay ? 0 : t.delay;
            t.playing = true;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed || t.parent != null)
            {
                return;
            }
            if (complete && t.loops >= 0 && !t.completed)
            {
                t.Goto(t.Span);
            }
            t.Die();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position,
                v => target.position = snapping ? new Vector3(Snap(v.x), Snap(v.y), Snap(v.z)) : v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                p.x = snapping ? Snap(x) : x;
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = snapping ? Snap(y) : y;
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        // Kills the tweens created on this very component (DOTween keys tweens by their target).
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        internal static Tweener Float(object target, Func<float> get, Action<float> set, float endValue, float duration)
        {
            return new Tweener(target, duration, relative =>
            {
                float a = get(), b = relative ? a + endValue : endValue;
                return f => set(a + (b - a) * f);
            });
        }

        internal static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, relative =>
            {
                Vector3 a = get(), b = relative ? a + endValue : endValue;
                return f => set(a + (b - a) * f);
            });
        }

        private static float Snap(float v) => (float)Math.Round(v);
    }
}
