// Part of the DOTween stand-in (DG.Tweening.Plugins.Core): builds the value tweens (vector, colour, rotation, path, shake).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Core
{
    /// <summary>Makes TweenerCore instances with the interpolation of each value kind.</summary>
    internal static class TweenFactory
    {
        private static readonly System.Random shakeRandom = new System.Random();

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector(DOGetter<Vector3> _getter, DOSetter<Vector3> _setter, Vector3 _end, float _duration, object _target)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> core = new TweenerCore<Vector3, Vector3, VectorOptions>(
                _getter, _setter, _end, _duration,
                (current, end) => current,
                (start, end) => start + end,
                (start, end, t) => t >= 1f ? end : Vector3.LerpUnclamped(start, end, t));
            core.target = _target;
            return core;
        }

        internal static TweenerCore<Color, Color, ColorOptions> Color(DOGetter<Color> _getter, DOSetter<Color> _setter, Color _end, float _duration, object _target)
        {
            TweenerCore<Color, Color, ColorOptions> core = new TweenerCore<Color, Color, ColorOptions>(
                _getter, _setter, _end, _duration,
                (current, end) => current,
                (start, end) => new UnityEngine.Color(start.r + end.r, start.g + end.g, start.b + end.b, start.a + end.a),
                (start, end, t) => t >= 1f ? end : new UnityEngine.Color(
                    start.r + (end.r - start.r) * t, start.g + (end.g - start.g) * t,
                    start.b + (end.b - start.b) * t, start.a + (end.a - start.a) * t));
            core.target = _target;
            return core;
        }

        internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotation(Transform _target, Vector3 _endEuler, float _duration)
        {
            TweenerCore<Quaternion, Vector3, QuaternionOptions> core = new TweenerCore<Quaternion, Vector3, QuaternionOptions>(
                () => _target.rotation, q => _target.rotation = q, _endEuler, _duration,
                (current, end) => current.eulerAngles,
                (start, end) => start + end,
                (start, end, t) =>
                {
                    if (t >= 1f)
                    {
                        return Quaternion.Euler(end);
                    }
                    Vector3 turn = new Vector3(Shortest(end.x - start.x), Shortest(end.y - start.y), Shortest(end.z - start.z));
                    return Quaternion.Euler(start + turn * t);
                });
            core.target = _target;
            return core;
        }

        internal static TweenerCore<Vector3, Path, PathOptions> Path(Transform _target, Path _path, float _duration, PathMode _mode)
        {
            TweenerCore<Vector3, Path, PathOptions> core = null;
            core = new TweenerCore<Vector3, Path, PathOptions>(
                () => _target.position, p => _target.position = p, _path, _duration,
                (current, path) =>
                {
                    path.origin = current;
                    return path;
                },
                null,
                (start, path, t) => path.Evaluate(t, core.plugOptions.isClosedPath));
            core.plugOptions.mode = _mode;
            core.target = _target;
            return core;
        }

        internal static Tweener Shake(Transform _transform, object _target, float _duration, float _strength, bool _fadeOut)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> core = new TweenerCore<Vector3, Vector3, VectorOptions>(
                () => _transform.position, p => _transform.position = p, Vector3.zero, _duration,
                (current, end) => current,
                null,
                (start, end, t) =>
                {
                    if (t >= 1f)
                    {
                        return start;
                    }
                    float power = _strength * (_fadeOut ? 1f - t : 1f);
                    // A fresh random offset is drawn on every call, so the shake jumps to an
                    // unrelated point each time the tween is applied. DOTween instead builds the
                    // shake ahead of time as a series of points, spaced by vibrato, and tweens
                    // smoothly between them.
                    return start + new Vector3(RandomSigned() * power, RandomSigned() * power, 0f);
                });
            core.easeType = Ease.Linear;
            core.target = _target;
            return core;
        }

        private static float RandomSigned()
        {
            return (float)(shakeRandom.NextDouble() * 2.0 - 1.0);
        }

        private static float Shortest(float _degrees)
        {
            float d = _degrees % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d <= -180f)
            {
                d += 360f;
            }
            return d;
        }
    }
}
