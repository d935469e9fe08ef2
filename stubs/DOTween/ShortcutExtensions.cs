// Stand-in for DOTween's DG.Tweening.ShortcutExtensions: the Transform and Camera shortcuts the game calls.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Tween shortcuts on engine objects.</summary>
    public static class ShortcutExtensions
    {
        /// <summary>Moves the transform's world position to a point.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Vector(() => target.position, v => target.position = v, endValue, duration, target);
        }

        /// <summary>Moves the transform's world X only.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Vector(() => target.position, v =>
            {
                Vector3 p = target.position;
                p.x = v.x;
                target.position = p;
            }, new Vector3(endValue, 0f, 0f), duration, target);
        }

        /// <summary>Moves the transform's world Y only.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Vector(() => target.position, v =>
            {
                Vector3 p = target.position;
                p.y = v.y;
                target.position = p;
            }, new Vector3(0f, endValue, 0f), duration, target);
        }

        /// <summary>Scales the transform's local Y only.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
        {
            return TweenFactory.Vector(() => target.localScale, v =>
            {
                Vector3 s = target.localScale;
                s.y = v.y;
                target.localScale = s;
            }, new Vector3(0f, endValue, 0f), duration, target);
        }

        /// <summary>Rotates the transform to world Euler angles, the short way round.</summary>
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return TweenFactory.Rotation(target, endValue, duration);
        }

        /// <summary>Moves the transform from where it is through the waypoints, piecewise-linearly at constant speed.</summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return TweenFactory.Path(target, new Path(pathType, path), duration, pathMode);
        }

        /// <summary>Shakes the transform's position, fading out, and puts it back where it was.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return TweenFactory.Shake(target, target, duration, strength, fadeOut);
        }

        /// <summary>Shakes the camera's position, fading out, and puts it back where it was.</summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            return TweenFactory.Shake(target.transform, target, duration, strength, fadeOut);
        }
    }
}
