// Stand-in for DOTween's DG.Tweening.Sequence: tweens placed on one timeline and played together.
using System.Collections.Generic;
using DG.Tweening.Plugins.Core;

namespace DG.Tweening
{
    /// <summary>A timeline of tweens; each child starts when the timeline reaches its position.</summary>
    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();
        internal float lastInsertPosition;

        internal Sequence()
        {
            easeType = Ease.Linear;
            TweenManager.Add(this);
        }

        /// <summary>Puts a tween on the timeline at a position; the sequence now drives it.</summary>
        internal void Place(Tween _tween, float _position)
        {
            TweenManager.Remove(_tween);
            if (_tween.loops < 0)
            {
                _tween.loops = 1;
            }
            _tween.sequenceParent = this;
            _tween.sequencedPosition = _position;
            lastInsertPosition = _position;
            children.Add(_tween);
            duration = System.Math.Max(duration, _position + _tween.FullDuration);
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float _fraction)
        {
            float time = EaseCurve.Evaluate(easeType, _fraction) * duration;
            foreach (Tween child in children.ToArray())
            {
                if (child.active && (child.started || time >= child.sequencedPosition))
                {
                    child.Goto(time - child.sequencedPosition);
                }
            }
        }
    }
}
