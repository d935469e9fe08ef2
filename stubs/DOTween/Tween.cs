// Stand-in for DOTween's DG.Tweening.ABSSequentiable, Tween and Tweener: a tween's timing, loops and callbacks.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Anything a sequence can hold.</summary>
    public abstract class ABSSequentiable
    {
        internal float sequencedPosition;
    }

    /// <summary>
    /// A tween: runs from its start over its duration (times its loops, -1 = forever) on the engine's clock,
    /// driven by the hidden "[DOTween]" runner or by the sequence holding it.
    /// </summary>
    public abstract class Tween : ABSSequentiable
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal bool isRelative;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool started;
        internal float elapsed;
        internal Sequence sequenceParent;

        /// <summary>Duration of all loops (infinite for endless loops).</summary>
        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        /// <summary>Takes the start values (first time the tween is reached).</summary>
        internal abstract void Startup();

        /// <summary>Applies the tween at a fraction (0..1) of one loop.</summary>
        internal abstract void Apply(float _fraction);

        /// <summary>
        /// Moves the tween to a time within all its loops, applying the value; reaching the end applies the exact
        /// final value and calls OnComplete.
        /// </summary>
        internal void Goto(float _time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            float full = FullDuration;
            float time = Math.Max(0f, Math.Min(_time, full));
            elapsed = time;
            bool atEnd = time >= full;
            int loop;
            float fraction;
            if (duration <= 0f)
            {
                loop = Math.Max(loops, 1) - 1;
                fraction = 1f;
            }
            else if (atEnd)
            {
                loop = loops - 1;
                fraction = 1f;
            }
            else
            {
                loop = (int)Math.Floor(time / duration);
                fraction = (time - loop * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                fraction = 1f - fraction;
            }
            Apply(fraction);
            if (atEnd && !isComplete)
            {
                isComplete = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
            else if (!atEnd)
            {
                isComplete = false;
            }
        }

        /// <summary>True when the tween's target is a destroyed Unity object (the tween is then dropped).</summary>
        internal bool TargetDestroyed()
        {
            UnityEngine.Object unityTarget = target as UnityEngine.Object;
            return !ReferenceEquals(unityTarget, null) && unityTarget == null;
        }
    }

    /// <summary>A tween of one value.</summary>
    public abstract class Tweener : Tween
    {
    }
}
