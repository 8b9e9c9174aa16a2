// Stand-in for DOTween (DG.Tweening): the shortcut, settings and control calls the game makes on tweens.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            TweenManager.Add(s);
            return s;
        }
    }

    public static class DOVirtual
    {
        /// <summary>Calls the callback once, after delay seconds of game time.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tween t = new Tween();
            t.duration = delay;
            t.onComplete = callback;
            t.independentUpdate = ignoreTimeScale;
            TweenManager.Add(t);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here and in DOMoveY, whereas in DOTween true rounds the tweened
        /// values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Start(new Tweener(target, () => target.position, v => target.position = v, endValue, duration));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Start(new Tweener(target, () => new Vector3(target.position.y, 0f, 0f), v =>
            {
                Vector3 p = target.position;
                p.y = v.x;
                target.position = p;
            }, new Vector3(endValue, 0f, 0f), duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Start(new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        internal static Tweener Start(Tweener t)
        {
            TweenManager.Add(t);
            return t;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        private static Tweener Fade(Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.Start(new Tweener(target, () => new Vector3(target.color.a, 0f, 0f), v =>
            {
                Color c = target.color;
                c.a = v.x;
                target.color = c;
            }, new Vector3(endValue, 0f, 0f), duration));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>Plays the tween loops times, restarting each time; -1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>The target jumps to the given value at once and plays back to its current value.</summary>
        public static Tweener From(this Tweener t)
        {
            t.MakeFrom();
            return t;
        }

        /// <summary>Moves the tween into the sequence, after everything already in it.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            TweenManager.Remove(t);
            s.Add(t);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Add(callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete it first jumps to its end and calls OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
                return;
            TweenManager.Remove(t);
            if (complete && !t.TargetGone)
            {
                Sequence s = t as Sequence;
                if (s != null) s.FinishAll();
                else t.Finish();
                t.Complete();
            }
            t.active = false;
        }
    }
}
