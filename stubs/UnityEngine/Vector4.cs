// Stand-in for UnityEngine.Vector4 (Unity engine core): a 4D vector.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 4D vector.
    /// </summary>
    [Serializable]
    public struct Vector4 : IEquatable<Vector4>
    {
        /// <summary>X component.</summary>
        public float x;

        /// <summary>Y component.</summary>
        public float y;

        /// <summary>Z component.</summary>
        public float z;

        /// <summary>W component.</summary>
        public float w;

        /// <summary>
        /// Makes a vector from its components.
        /// </summary>
        public Vector4(float _x, float _y, float _z, float _w)
        {
            x = _x;
            y = _y;
            z = _z;
            w = _w;
        }

        /// <summary>Exact component equality.</summary>
        public bool Equals(Vector4 _other) => x == _other.x && y == _other.y && z == _other.z && w == _other.w;

        /// <summary>Exact component equality.</summary>
        public override bool Equals(object _other) => _other is Vector4 v && Equals(v);

        /// <summary>Hash of the components.</summary>
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);

        /// <summary>"(x, y, z, w)" with two decimals.</summary>
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
    }
}
