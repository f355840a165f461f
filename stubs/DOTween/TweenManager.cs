// Replacement for DOTween written for this project: runs the tweens on the engine's frame loop,
// from a hidden object made on the first tween and kept across scene loads.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenManager : MonoBehaviour
    {
        static readonly List<Tween> s_tweens = new List<Tween>();
        static TweenManager s_driver;

        internal static T Add<T>(T t) where T : Tween
        {
            if (s_driver == null)
            {
                // A new world: tweens of the old one went with their driver.
                s_tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                s_driver = go.AddComponent<TweenManager>();
            }
            s_tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            s_tweens.Remove(t);
        }

        internal static int KillTarget(Object target)
        {
            int killed = 0;
            foreach (Tween t in s_tweens.ToArray())
            {
                if (t.active && t.target == target)
                {
                    t.Kill();
                    killed++;
                }
            }
            return killed;
        }

        // Tweens made during this update start on the next one.
        private void Update()
        {
            foreach (Tween t in s_tweens.ToArray())
            {
                if (t.active)
                {
                    t.Update(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
            }
        }
    }
}
