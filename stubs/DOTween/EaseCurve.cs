// Part of the DOTween stand-in (DG.Tweening.Plugins.Core): the easing curves.
using System;

namespace DG.Tweening.Plugins.Core
{
    /// <summary>Maps a time fraction to an eased fraction; 0 and 1 map exactly to 0 and 1.</summary>
    internal static class EaseCurve
    {
        internal static float Evaluate(Ease _ease, float _t)
        {
            if (_t <= 0f)
            {
                return 0f;
            }
            if (_t >= 1f)
            {
                return 1f;
            }
            switch (_ease)
            {
                case Ease.InOutSine:
                    return (float)(-0.5 * (Math.Cos(Math.PI * _t) - 1));
                case Ease.OutQuad:
                    return -_t * (_t - 2f);
                case Ease.InOutCubic:
                    return _t < 0.5f ? 4f * _t * _t * _t : 1f - (float)Math.Pow(-2f * _t + 2f, 3) / 2f;
                default:
                    return _t;
            }
        }
    }
}
