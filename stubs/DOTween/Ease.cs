// Replacement for DOTween written for this project: the easing curves the game uses.
using System;

namespace DG.Tweening
{
    // Unset is the value of an Ease field never set; it plays as the default, OutQuad.
    public enum Ease
    {
        Unset,
        Linear,
        InQuart,
        OutBack,
        OutElastic,
        InOutElastic,
        OutBounce
    }

    internal static class EaseManager
    {
        const float BackOvershoot = 1.70158f;
        const double TwoPi = Math.PI * 2;

        // Maps the time through a loop (0 to 1) to the share of the way covered.
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuart:
                    return t * t * t * t;
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((BackOvershoot + 1f) * t + BackOvershoot) + 1f;
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.3 / 4) * TwoPi / 0.3) + 1);
                case Ease.InOutElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }
                    double p = 0.45, s = p / 4, u = t * 2 - 1;
                    if (u < 0)
                    {
                        return (float)(-0.5 * Math.Pow(2, 10 * u) * Math.Sin((u - s) * TwoPi / p));
                    }
                    return (float)(0.5 * Math.Pow(2, -10 * u) * Math.Sin((u - s) * TwoPi / p) + 1);
                case Ease.OutBounce:
                    if (t < 1f / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
                    if (t < 2f / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                // Any ease not matched above, Unset included, plays as OutQuad. DOTween's own Ease
                // enum lists OutQuad and many other curves as members; this stub has none of them.
                default:
                    return -t * (t - 2f);
            }
        }
    }
}
