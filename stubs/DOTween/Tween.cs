// Stand-in for DOTween (DG.Tweening): tweens, sequences and the tween manager. Written from the
// game's calls.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens and sequences advance only through DOTween.Update, which receives each frame's delta,
    /// and a Sequence places its children end to end through Append. DOTween's default auto-play
    /// starts a tween as soon as it is made. Here, a new tween or sequence stays still until Play
    /// or Restart sets its playing flag.
    /// </summary>
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only four eases exist here, while DOTween's Ease offers many more. Unset and any other value
    /// fall to the default branch of Evaluate.
    /// </summary>
    public enum Ease { Unset, Linear, OutBounce, InOutBounce }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal object target;
        internal float delay, duration, time;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool autoKill = true, playing, killed, started, completed, relative;
        internal Sequence parent;
        internal TweenCallback onComplete, onUpdate, onRewind;

        internal float Span => loops < 0 ? float.PositiveInfinity : delay + duration * Math.Max(loops, 1);

        internal virtual bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        // Moves the tween to time t (delay included) on its whole timeline.
        internal void Goto(float t)
        {
            time = t = Math.Min(t, Span);
            if (t < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            bool end = t >= Span;
            int loop = end ? Math.Max(loops, 1) - 1 : duration > 0 ? (int)((t - delay) / duration) : 0;
            float local = end ? duration : Math.Max(t - delay - loop * duration, 0);
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                local = duration - local;
            }
            Apply(loop, local);
            Call(onUpdate);
            if (end && !completed)
            {
                completed = true;
                Call(onComplete);
            }
        }

        internal virtual void Rewind()
        {
            bool moved = time > 0;
            time = 0;
            completed = false;
            if (moved)
            {
                Call(onRewind);
            }
        }

        internal virtual void Die()
        {
            killed = true;
            playing = false;
            DOTween.tweens.Remove(this);
        }

        internal virtual void Startup() { }

        internal abstract void Apply(int loop, float local);

        internal static void Call(TweenCallback callback)
        {
            try
            {
                callback?.Invoke();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e);
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<bool, Action<float>> startup;
        private Action<float> setter;

        // startup captures the start value (given isRelative) and returns a setter of the eased 0..1 fraction.
        internal Tweener(object target, float duration, Func<bool, Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            DOTween.tweens.Add(this);
        }

        internal override void Startup() => setter = startup(relative);

        internal override void Apply(int loop, float local) => setter(DOTween.Evaluate(ease, duration > 0 ? local / duration : 1));

        internal override void Rewind()
        {
            if (started)
            {
                setter(0);
            }
            base.Rewind();
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        private int lastLoop;
        private float lastLocal = -1;

        internal Sequence()
        {
            DOTween.tweens.Add(this);
        }

        internal override bool TargetDestroyed => items.Exists(i => i.tween != null && i.tween.TargetDestroyed);

        public Sequence Append(Tween t)
        {
            t.parent = this;
            DOTween.tweens.Remove(t);
            items.Add((duration, t, null));
            duration += t.Span;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add((duration, null, callback));
            return this;
        }

        internal override void Apply(int loop, float local)
        {
            if (loop != lastLoop)
            {
                Process(loopType == LoopType.Yoyo && lastLoop % 2 == 1 ? 0 : duration);
                if (loopType == LoopType.Restart)
                {
                    RewindItems();
                }
                lastLoop = loop;
            }
            Process(local);
        }

        // Drives the children and fires the callbacks passed between the last position and this one.
        private void Process(float local)
        {
            float lo = Math.Min(lastLocal, local), hi = Math.Max(lastLocal, local);
            lastLocal = local;
            foreach (var item in items)
            {
                if (killed)
                {
                    return;
                }
                if (item.tween == null)
                {
                    if (lo < item.at && item.at <= hi)
                    {
                        Call(item.callback);
                    }
                }
                else if (hi >= item.at && lo <= item.at + item.tween.Span)
                {
                    item.tween.Goto(local - item.at);
                }
            }
        }

        private void RewindItems()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                items[i].tween?.Rewind();
            }
            lastLocal = -1;
        }

        internal override void Rewind()
        {
            RewindItems();
            lastLoop = 0;
            base.Rewind();
        }

        internal override void Die()
        {
            base.Die();
            foreach (var item in items)
            {
                item.tween?.Die();
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => ShortcutExtensions.Float(null, () => getter(), x => setter(x), endValue, duration);

        public static Sequence Sequence() => new Sequence();

        internal static void Update(float deltaTime)
        {
            if (deltaTime <= 0)
            {
                return;
            }
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.playing || t.killed)
                {
                    continue;
                }
                if (t.TargetDestroyed)
                {
                    t.Die();
                    continue;
                }
                try
                {
                    t.Goto(t.time + deltaTime);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError(e);
                    t.Die();
                    continue;
                }
                if (t.completed)
                {
                    t.playing = false;
                    if (t.autoKill)
                    {
                        t.Die();
                    }
                }
            }
        }

        internal static void KillAll()
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.Die();
            }
        }

        /// <summary>
        /// Tweens are matched by target alone, with the count of those killed returned.
        /// DOTween.Kill also matches a tween by its id.
        /// </summary>
        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target == target && !t.killed)
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBounce:
                    return OutBounce(t);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) * 0.5f : OutBounce(2 * t - 1) * 0.5f + 0.5f;
                default:
                    return t * (2 - t); // OutQuad, DOTween's default ease
            }
        }

        private static float OutBounce(float t)
        {
            const float k = 7.5625f, d = 2.75f;
            if (t < 1 / d)
            {
                return k * t * t;
            }
            if (t < 2 / d)
            {
                return k * (t -= 1.5f / d) * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                return k * (t -= 2.25f / d) * t + 0.9375f;
            }
            return k * (t -= 2.625f / d) * t + 0.984375f;
        }
    }
}
