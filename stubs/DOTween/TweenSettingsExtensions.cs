// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions: the settings and sequence building the game uses.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Chained settings of tweens and sequences.</summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>Sets the easing curve.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        /// <summary>Makes the end value relative to the value at the start.</summary>
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.isRelative = true;
            return t;
        }

        /// <summary>Sets the number of loops (-1 = forever) and how they repeat.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>Calls the action once when the tween completes.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Adds a tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Place(t, s.duration);
            return s;
        }

        /// <summary>Adds a tween at the position of the last one added.</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Place(t, s.lastInsertPosition);
            return s;
        }

        /// <summary>Adds a tween at a time position.</summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Place(t, atPosition);
            return s;
        }

        /// <summary>Keeps how far ahead the target looks along the path (no rotation is applied in the stand-in).</summary>
        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        {
            t.plugOptions.lookAhead = Math.Max(0f, Math.Min(lookAhead, 1f));
            return t;
        }

        /// <summary>Closes the path back to its start when asked.</summary>
        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            t.plugOptions.isClosedPath = closePath;
            return t;
        }
    }
}
