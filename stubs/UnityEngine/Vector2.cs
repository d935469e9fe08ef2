// Stand-in for UnityEngine.Vector2 (Unity engine core): a 2D vector with real maths.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 2D vector or point.
    /// </summary>
    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        /// <summary>X component.</summary>
        public float x;

        /// <summary>Y component.</summary>
        public float y;

        /// <summary>
        /// Makes a vector from its components.
        /// </summary>
        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }

        /// <summary>(0, 0).</summary>
        public static Vector2 zero => new Vector2(0f, 0f);

        /// <summary>(1, 1).</summary>
        public static Vector2 one => new Vector2(1f, 1f);

        /// <summary>Length of the vector.</summary>
        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        /// <summary>
        /// Interpolates between two vectors, t clamped to [0, 1].
        /// </summary>
        public static Vector2 Lerp(Vector2 _a, Vector2 _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return new Vector2(_a.x + (_b.x - _a.x) * _t, _a.y + (_b.y - _a.y) * _t);
        }

        /// <summary>Sum.</summary>
        public static Vector2 operator +(Vector2 _a, Vector2 _b) => new Vector2(_a.x + _b.x, _a.y + _b.y);

        /// <summary>Difference.</summary>
        public static Vector2 operator -(Vector2 _a, Vector2 _b) => new Vector2(_a.x - _b.x, _a.y - _b.y);

        /// <summary>Negation.</summary>
        public static Vector2 operator -(Vector2 _a) => new Vector2(-_a.x, -_a.y);

        /// <summary>Scale.</summary>
        public static Vector2 operator *(Vector2 _a, float _d) => new Vector2(_a.x * _d, _a.y * _d);

        /// <summary>Scale.</summary>
        public static Vector2 operator *(float _d, Vector2 _a) => new Vector2(_a.x * _d, _a.y * _d);

        /// <summary>Division by a number.</summary>
        public static Vector2 operator /(Vector2 _a, float _d) => new Vector2(_a.x / _d, _a.y / _d);

        /// <summary>Approximate equality, as Unity compares vectors.</summary>
        public static bool operator ==(Vector2 _a, Vector2 _b) => (_a - _b).magnitude < 1e-5f;

        /// <summary>Approximate inequality.</summary>
        public static bool operator !=(Vector2 _a, Vector2 _b) => !(_a == _b);

        /// <summary>Drops z.</summary>
        public static implicit operator Vector2(Vector3 _v) => new Vector2(_v.x, _v.y);

        /// <summary>Adds z = 0.</summary>
        public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y, 0f);

        /// <summary>Exact component equality.</summary>
        public bool Equals(Vector2 _other) => x == _other.x && y == _other.y;

        /// <summary>Exact component equality.</summary>
        public override bool Equals(object _other) => _other is Vector2 v && Equals(v);

        /// <summary>Hash of the components.</summary>
        public override int GetHashCode() => HashCode.Combine(x, y);

        /// <summary>"(x, y)" with two decimals, as Unity prints it.</summary>
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }
}
