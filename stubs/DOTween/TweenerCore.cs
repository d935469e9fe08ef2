// Stand-in for DOTween's DG.Tweening.Core.TweenerCore<T1, T2, TPlugOptions>: a tween of one value through a getter and setter.
using System;
using DG.Tweening.Plugins.Core;

namespace DG.Tweening.Core
{
    /// <summary>
    /// Tweens a T1 value (read by <see cref="getter"/>, written by <see cref="setter"/>) from its value at the
    /// start towards <see cref="endValue"/>.
    /// </summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        /// <summary>Value when the tween started.</summary>
        public T2 startValue;

        /// <summary>Value the tween ends with.</summary>
        public T2 endValue;

        /// <summary>Plugin options.</summary>
        public TPlugOptions plugOptions;

        /// <summary>Reads the tweened value.</summary>
        public DOGetter<T1> getter;

        /// <summary>Writes the tweened value.</summary>
        public DOSetter<T1> setter;

        internal Func<T1, T2, T2> captureStart;
        internal Func<T2, T2, T2> makeRelative;
        internal Func<T2, T2, float, T1> evaluate;

        internal TweenerCore(DOGetter<T1> _getter, DOSetter<T1> _setter, T2 _endValue, float _duration,
            Func<T1, T2, T2> _captureStart, Func<T2, T2, T2> _makeRelative, Func<T2, T2, float, T1> _evaluate)
        {
            getter = _getter;
            setter = _setter;
            endValue = _endValue;
            duration = _duration;
            captureStart = _captureStart;
            makeRelative = _makeRelative;
            evaluate = _evaluate;
            TweenManager.Add(this);
        }

        internal override void Startup()
        {
            startValue = captureStart(getter(), endValue);
            if (isRelative && makeRelative != null)
            {
                endValue = makeRelative(startValue, endValue);
            }
        }

        internal override void Apply(float _fraction)
        {
            setter(evaluate(startValue, endValue, EaseCurve.Evaluate(easeType, _fraction)));
        }
    }
}
