// Part of the DOTween stand-in (DG.Tweening.Plugins.Core): the list of live tweens, stepped by the "[DOTween]" runner.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.StandIn;

namespace DG.Tweening.Plugins.Core
{
    /// <summary>
    /// Keeps the live top-level tweens and the hidden persistent runner object that steps them every frame;
    /// cleared when the engine resets.
    /// </summary>
    internal static class TweenManager
    {
        private const float EndTolerance = 1e-4f;
        private static readonly List<Tween> live = new List<Tween>();
        private static DOTweenComponent runner;

        static TweenManager()
        {
            Engine.Resetting += Clear;
        }

        internal static IEnumerable<Tween> Live
        {
            get { return live.ToArray(); }
        }

        internal static DOTweenComponent Runner
        {
            get
            {
                if (runner == null)
                {
                    GameObject host = new GameObject("[DOTween]");
                    Object.DontDestroyOnLoad(host);
                    runner = host.AddComponent<DOTweenComponent>();
                }
                return runner;
            }
        }

        internal static void Add(Tween _tween)
        {
            DOTweenComponent unused = Runner;
            live.Add(_tween);
        }

        internal static void Remove(Tween _tween)
        {
            live.Remove(_tween);
        }

        /// <summary>Advances every playing top-level tween by the frame's time; finished ones are killed.</summary>
        internal static void Update(float _deltaTime)
        {
            foreach (Tween tween in live.ToArray())
            {
                if (!tween.active || !tween.isPlaying || tween.sequenceParent != null)
                {
                    continue;
                }
                if (tween.TargetDestroyed())
                {
                    Kill(tween, false);
                    continue;
                }
                float time = tween.elapsed + _deltaTime;
                if (time >= tween.FullDuration - EndTolerance)
                {
                    tween.Goto(tween.FullDuration);
                    Kill(tween, false);
                }
                else
                {
                    tween.Goto(time);
                }
            }
        }

        /// <summary>Kills a tween, first sending it to its end when asked.</summary>
        internal static void Kill(Tween _tween, bool _complete)
        {
            if (!_tween.active)
            {
                return;
            }
            if (_complete && !float.IsInfinity(_tween.FullDuration))
            {
                _tween.Goto(_tween.FullDuration);
            }
            _tween.active = false;
            _tween.isPlaying = false;
            live.Remove(_tween);
            if (_tween is Sequence sequence)
            {
                foreach (Tween child in sequence.children)
                {
                    child.active = false;
                    child.isPlaying = false;
                }
            }
        }

        private static void Clear()
        {
            foreach (Tween tween in live.ToArray())
            {
                tween.active = false;
                tween.isPlaying = false;
            }
            live.Clear();
            runner = null;
        }
    }
}
