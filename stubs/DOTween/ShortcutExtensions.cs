// Replacement for DOTween written for this project: the tweens the game starts on transforms and
// UI graphics.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return ToVector3(target, endValue, duration, () => target.position, v => target.position = v);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return ToFloat(target, endValue, duration, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return ToFloat(target, endValue, duration, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; });
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            return ToFloat(target, endValue, duration, () => target.position.z, z => { Vector3 p = target.position; p.z = z; target.position = p; });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return ToVector3(target, endValue, duration, () => target.localPosition, v => target.localPosition = v);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return ToFloat(target, endValue, duration, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return ToFloat(target, endValue, duration, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return ToVector3(target, endValue, duration, () => target.localScale, v => target.localScale = v);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return ToFloat(target, endValue, duration, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; });
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution = 10)
        {
            // pathType and pathMode are ignored here, so the path is always a Catmull-Rom curve,
            // unlike DOTween's DOPath, which also builds Linear paths when asked.
            TweenerCore<Vector3, Path, PathOptions> t = new TweenerCore<Vector3, Path, PathOptions>();
            t.changeValue = new Path(path, resolution);
            t.startup = () => t.changeValue.Init(target.position, t.plugOptions.closePath);
            t.apply = e => target.position = t.changeValue.GetPointAtPercentage(e);
            t.distance = () => t.changeValue.length;
            return Setup(t, target, duration);
        }

        // Kills the tweens whose target is this object (a transform's tweens, not its Image's).
        public static int DOKill(this Component target)
        {
            // Takes no complete argument, unlike DOTween's DOKill(bool complete = false). A killed
            // tween stops where it is, and its onComplete is not called, which is DOTween's
            // default too.
            return TweenManager.KillTarget(target);
        }

        static Tweener ToFloat(Component target, float endValue, float duration, Func<float> getter, Action<float> setter)
        {
            float start = 0f;
            Tweener t = new Tweener();
            t.startup = () => start = getter();
            t.apply = e => setter(start + (endValue - start) * e);
            t.distance = () => Math.Abs(endValue - start);
            return Setup(t, target, duration);
        }

        static Tweener ToVector3(Component target, Vector3 endValue, float duration, Func<Vector3> getter, Action<Vector3> setter)
        {
            Vector3 start = Vector3.zero;
            Tweener t = new Tweener();
            t.startup = () => start = getter();
            t.apply = e => setter(start + (endValue - start) * e);
            t.distance = () => Vector3.Distance(start, endValue);
            return Setup(t, target, duration);
        }

        static T Setup<T>(T t, Component target, float duration) where T : Tween
        {
            t.target = target;
            t.duration = duration;
            return TweenManager.Add(t);
        }
    }
}
