// Stand-in for DOTween's delegates: DG.Tweening.TweenCallback, DG.Tweening.Core.DOGetter/DOSetter.
namespace DG.Tweening
{
    /// <summary>A tween callback (OnComplete ...).</summary>
    public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
    /// <summary>Reads the tweened value.</summary>
    public delegate T DOGetter<out T>();

    /// <summary>Writes the tweened value.</summary>
    public delegate void DOSetter<in T>(T pNewValue);
}
