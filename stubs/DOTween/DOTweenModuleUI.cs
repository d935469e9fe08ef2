// Stand-in for DOTween's DG.Tweening.DOTweenModuleUI: the uGUI shortcuts the game calls.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Tween shortcuts on uGUI components.</summary>
    public static class DOTweenModuleUI
    {
        /// <summary>Tweens the image's colour.</summary>
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Image target, Color endValue, float duration)
        {
            return TweenFactory.Color(() => target.color, c => target.color = c, endValue, duration, target);
        }
    }
}
