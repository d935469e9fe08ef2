// Stand-in for DOTween's DG.Tweening.Plugins.Core.PathCore.Path: waypoints followed piecewise-linearly at constant speed.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>A path through waypoints, starting at the target's position when the tween starts.</summary>
    public class Path
    {
        internal readonly Vector3[] wps;
        internal readonly PathType type;
        internal Vector3 origin;

        internal Path(PathType _type, Vector3[] _waypoints)
        {
            type = _type;
            wps = (Vector3[])_waypoints.Clone();
        }

        /// <summary>The point at a fraction (0..1) of the path's length.</summary>
        internal Vector3 Evaluate(float _perc, bool _closed)
        {
            List<Vector3> points = new List<Vector3> { origin };
            points.AddRange(wps);
            if (_closed)
            {
                points.Add(origin);
            }
            if (_perc >= 1f)
            {
                return points[points.Count - 1];
            }
            float total = 0f;
            for (int i = 1; i < points.Count; i++)
            {
                total += (points[i] - points[i - 1]).magnitude;
            }
            float left = Mathf.Max(0f, _perc) * total;
            for (int i = 1; i < points.Count; i++)
            {
                float length = (points[i] - points[i - 1]).magnitude;
                if (left <= length && length > 0f)
                {
                    return Vector3.LerpUnclamped(points[i - 1], points[i], left / length);
                }
                left -= length;
            }
            return points[points.Count - 1];
        }
    }
}
