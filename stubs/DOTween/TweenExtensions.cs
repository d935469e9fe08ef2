// Stand-in for DOTween's DG.Tweening.TweenExtensions: controlling and querying a tween.
using System.Collections;
using DG.Tweening.Plugins.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Control and queries of a tween.</summary>
    public static class TweenExtensions
    {
        private sealed class WaitTween : CustomYieldInstruction
        {
            private readonly Tween tween;

            internal WaitTween(Tween _tween)
            {
                tween = _tween;
            }

            public override bool keepWaiting
            {
                get { return tween.active && !tween.isComplete; }
            }
        }

        /// <summary>Duration of one loop, or of all loops (infinite for endless loops).</summary>
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            return includeLoops ? t.FullDuration : t.duration;
        }

        /// <summary>Kills the tween, first sending it to its end when asked.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            TweenManager.Kill(t, complete);
        }

        /// <summary>Sends the tween to its end (final values, OnComplete) and kills it.</summary>
        public static void Complete(this Tween t)
        {
            TweenManager.Kill(t, true);
        }

        /// <summary>Resumes the tween.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            t.isPlaying = t.active;
            return t;
        }

        /// <summary>Pauses the tween.</summary>
        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        /// <summary>Goes back to the start and plays again.</summary>
        public static void Restart(this Tween t)
        {
            if (!t.active)
            {
                return;
            }
            t.Goto(0f);
            t.isPlaying = true;
        }

        /// <summary>True until the tween is killed.</summary>
        public static bool IsActive(this Tween t)
        {
            return t.active;
        }

        /// <summary>True while the tween is alive and not paused.</summary>
        public static bool IsPlaying(this Tween t)
        {
            return t.active && t.isPlaying;
        }

        /// <summary>A coroutine yield that ends when the tween completes or is killed.</summary>
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return TweenManager.Runner.StartCoroutine(WaitFor(t));
        }

        private static IEnumerator WaitFor(Tween _tween)
        {
            yield return new WaitTween(_tween);
        }
    }
}
