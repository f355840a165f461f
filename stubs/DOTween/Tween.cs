// Replacement for DOTween written for this project: tweens and their settings.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    // A tween moves one value of its target from the value it has when the tween starts (on the
    // next update, after any delay) to the end value, easing the way.
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.Unset;
        internal bool isIndependentUpdate;
        internal bool isSpeedBased;
        internal TweenCallback onComplete;
        internal bool active = true;

        internal Action startup;
        internal Action<float> apply;
        internal Func<float> distance;

        bool m_started;
        float m_position;

        internal Tween()
        {
        }

        internal void Update(float deltaTime)
        {
            if (target == null)
            {
                this.Kill();
                return;
            }
            m_position += deltaTime;
            if (m_position < delay)
            {
                return;
            }
            if (!m_started)
            {
                m_started = true;
                startup();
                if (isSpeedBased)
                {
                    // The duration argument was a speed in units per second.
                    duration = duration > 0f ? distance() / duration : 0f;
                }
            }
            float elapsed = m_position - delay;
            int loopCount = loops == 0 ? 1 : loops;
            if (loopCount > 0 && (duration <= 0f || elapsed >= duration * loopCount))
            {
                Apply(loopCount - 1, 1f);
                this.Kill();
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }
            int loop = (int)(elapsed / duration);
            Apply(loop, elapsed / duration - loop);
        }

        // A Yoyo tween plays its odd loops backwards.
        void Apply(int loop, float time)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                time = 1f - time;
            }
            apply(EaseManager.Evaluate(easeType, time));
        }
    }

    public class Tweener : Tween
    {
        internal Tweener()
        {
        }
    }

    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal T2 changeValue;
        internal TPlugOptions plugOptions;

        internal TweenerCore()
        {
        }
    }

    public class TweenParams
    {
        internal bool isSpeedBased;

        public TweenParams SetSpeedBased(bool isSpeedBased = true)
        {
            this.isSpeedBased = isSpeedBased;
            return this;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        // loops = -1 plays for ever; with Yoyo each loop is one way, so 2 goes and comes back.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        // true: the tween runs on unscaled time, so it goes on while timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween
        {
            t.isSpeedBased = tweenParams.isSpeedBased;
            return t;
        }

        // Called once, after the last loop; a tween that loops for ever never calls it.
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static TweenerCore<UnityEngine.Vector3, Path, PathOptions> SetOptions(this TweenerCore<UnityEngine.Vector3, Path, PathOptions> t, bool closePath)
        {
            t.plugOptions.closePath = closePath;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t)
        {
            t.active = false;
            TweenManager.Remove(t);
        }
    }
}
