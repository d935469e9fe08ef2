// Stand-in for DOTween's DG.Tweening.Core.DOTweenComponent: the hidden persistent "[DOTween]" object that steps the tweens.
using DG.Tweening.Plugins.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>Steps every live tween once a frame by Time.deltaTime.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }
}
