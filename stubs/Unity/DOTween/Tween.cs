// Stand-in for DOTween (DG.Tweening): tweens, sequences and delayed calls that run in game time, advanced once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        OutQuad,
        OutBack
    }

    /// <summary>A timed run: waits its delay, plays its duration for each loop, then calls OnComplete and ends.</summary>
    public class Tween
    {
        internal UnityEngine.Object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal Ease ease = Ease.Unset;
        internal bool relative;
        internal bool independentUpdate;
        internal TweenCallback onComplete;
        internal bool active = true;

        private float waited;
        private float elapsed;
        private int loopsDone;
        private bool started;

        internal virtual void Startup() { }
        internal virtual void Apply(float t) { }

        internal bool TargetGone
        {
            get { return !ReferenceEquals(target, null) && target == null; }
        }

        /// <summary>Moves the tween on by dt seconds; returns the time left over once it has finished, or -1.</summary>
        internal float Advance(float dt)
        {
            if (waited < delay)
            {
                waited += dt;
                if (waited < delay) return -1f;
                dt = waited - delay;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            while (true)
            {
                if (duration <= 0f)
                {
                    Apply(1f);
                    loopsDone++;
                }
                else
                {
                    elapsed += dt;
                    if (elapsed < duration)
                    {
                        Apply(Evaluate(ease, elapsed / duration));
                        return -1f;
                    }
                    dt = elapsed - duration;
                    elapsed = 0f;
                    Apply(1f);
                    loopsDone++;
                }
                if (loops >= 0 && loopsDone >= loops) return dt;
                if (duration <= 0f) return -1f;
                Apply(0f);
            }
        }

        /// <summary>Jumps to the end of the last loop.</summary>
        internal void Finish()
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            Apply(1f);
        }

        internal void Complete()
        {
            active = false;
            if (onComplete != null) TweenManager.Call(onComplete);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    float u = t - 1f;
                    return u * u * ((s + 1f) * u + s) + 1f;
                default: // Unset and OutQuad
                    return -t * (t - 2f);
            }
        }
    }

    /// <summary>A tween that moves a value of its target (a Vector3; single numbers use x) from a start to an end value.</summary>
    public class Tweener : Tween
    {
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        internal Vector3 startValue;
        internal Vector3 endValue;
        internal bool from;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        /// <summary>Reads the start value when the tween starts playing (after its delay), as DOTween does.</summary>
        internal override void Startup()
        {
            if (from) return;
            startValue = getter();
            if (relative) endValue = startValue + endValue;
        }

        /// <summary>From(): the target jumps to the given value now and plays back to where it was.</summary>
        internal void MakeFrom()
        {
            from = true;
            Vector3 current = getter();
            startValue = relative ? current + endValue : endValue;
            endValue = current;
            setter(startValue);
        }

        internal override void Apply(float t)
        {
            if (TargetGone) return;
            setter(startValue + (endValue - startValue) * t);
        }
    }

    /// <summary>Tweens and callbacks played one after another.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<object> items = new List<object>();
        private int index;

        internal Sequence()
        {
            duration = float.MaxValue;
        }

        internal void Add(object item)
        {
            items.Add(item);
        }

        internal float Step(float dt)
        {
            while (index < items.Count)
            {
                object item = items[index];
                TweenCallback cb = item as TweenCallback;
                if (cb != null)
                {
                    index++;
                    TweenManager.Call(cb);
                    continue;
                }
                Tween t = (Tween)item;
                if (!t.active || t.TargetGone)
                {
                    t.active = false;
                    index++;
                    continue;
                }
                float left = t.Advance(dt);
                if (left < 0f) return -1f;
                index++;
                t.Complete();
                dt = left;
            }
            return dt;
        }

        internal void FinishAll()
        {
            for (; index < items.Count; index++)
            {
                object item = items[index];
                TweenCallback cb = item as TweenCallback;
                if (cb != null)
                {
                    TweenManager.Call(cb);
                    continue;
                }
                Tween t = (Tween)item;
                if (!t.active || t.TargetGone) continue;
                t.Finish();
                t.Complete();
            }
        }
    }

    /// <summary>Holds the live tweens and moves them on once a frame (after Update and coroutines).</summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> live = new List<Tween>();
        private static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                Host.Ticked += Tick;
                Host.Cleared += Clear;
            }
            live.Add(t);
        }

        internal static void Remove(Tween t)
        {
            live.Remove(t);
        }

        private static void Clear()
        {
            foreach (Tween t in live) t.active = false;
            live.Clear();
        }

        private static void Tick()
        {
            foreach (Tween t in live.ToArray())
            {
                float dt = t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
                if (!t.active) continue;
                if (t.TargetGone)
                {
                    t.active = false;
                    continue;
                }
                Sequence s = t as Sequence;
                float left = s != null ? s.Step(dt) : t.Advance(dt);
                if (left >= 0f && t.active)
                    t.Complete();
            }
            live.RemoveAll(t => !t.active);
        }

        /// <summary>A callback that throws is logged and the other tweens go on, as DOTween's safe mode does.</summary>
        internal static void Call(TweenCallback cb)
        {
            try
            {
                cb();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
