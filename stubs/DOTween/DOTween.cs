// Stand-in for DOTween's DG.Tweening.DOTween and IDOTweenInit: creating generic tweens and sequences, killing tweens.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>What DOTween.Init returns.</summary>
    public interface IDOTweenInit
    {
    }

    /// <summary>DOTween's entry points.</summary>
    public class DOTween
    {
        private sealed class InitResult : IDOTweenInit
        {
        }

        /// <summary>Makes the runner ready; the settings change nothing in the stand-in.</summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            DOTweenComponent unused = TweenManager.Runner;
            return new InitResult();
        }

        /// <summary>Tweens a Vector3 through a getter and setter.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return TweenFactory.Vector(getter, setter, endValue, duration, null);
        }

        /// <summary>A new, empty sequence.</summary>
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>Kills every tween of a target (completing them first when asked); returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int killed = 0;
            foreach (Tween tween in TweenManager.Live)
            {
                if (Equals(tween.target, targetOrId))
                {
                    TweenManager.Kill(tween, complete);
                    killed++;
                }
            }
            return killed;
        }

        /// <summary>Kills every tween (completing them first when asked); returns how many.</summary>
        public static int KillAll(bool complete = false)
        {
            int killed = 0;
            foreach (Tween tween in TweenManager.Live)
            {
                TweenManager.Kill(tween, complete);
                killed++;
            }
            return killed;
        }
    }
}
