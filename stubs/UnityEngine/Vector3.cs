// Stand-in for UnityEngine.Vector3 (Unity engine core): a 3D vector with real maths.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 3D vector or point.
    /// </summary>
    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        /// <summary>X component.</summary>
        public float x;

        /// <summary>Y component.</summary>
        public float y;

        /// <summary>Z component.</summary>
        public float z;

        /// <summary>
        /// Makes a vector from its components.
        /// </summary>
        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        /// <summary>
        /// Makes a vector with z = 0.
        /// </summary>
        public Vector3(float _x, float _y)
        {
            x = _x;
            y = _y;
            z = 0f;
        }

        /// <summary>(0, 0, 0).</summary>
        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        /// <summary>(1, 1, 1).</summary>
        public static Vector3 one => new Vector3(1f, 1f, 1f);

        /// <summary>(0, 1, 0).</summary>
        public static Vector3 up => new Vector3(0f, 1f, 0f);

        /// <summary>(0, -1, 0).</summary>
        public static Vector3 down => new Vector3(0f, -1f, 0f);

        /// <summary>(1, 0, 0).</summary>
        public static Vector3 right => new Vector3(1f, 0f, 0f);

        /// <summary>(-1, 0, 0).</summary>
        public static Vector3 left => new Vector3(-1f, 0f, 0f);

        /// <summary>(0, 0, 1).</summary>
        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        /// <summary>(0, 0, -1).</summary>
        public static Vector3 back => new Vector3(0f, 0f, -1f);

        /// <summary>Length of the vector.</summary>
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        /// <summary>This vector with length 1 (zero if too short).</summary>
        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? this / m : zero;
            }
        }

        /// <summary>
        /// Interpolates between two vectors, t clamped to [0, 1].
        /// </summary>
        public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t)
        {
            return LerpUnclamped(_a, _b, Mathf.Clamp01(_t));
        }

        /// <summary>
        /// Interpolates or extrapolates between two vectors.
        /// </summary>
        public static Vector3 LerpUnclamped(Vector3 _a, Vector3 _b, float _t)
        {
            return new Vector3(_a.x + (_b.x - _a.x) * _t, _a.y + (_b.y - _a.y) * _t, _a.z + (_b.z - _a.z) * _t);
        }

        /// <summary>
        /// Distance between two points.
        /// </summary>
        public static float Distance(Vector3 _a, Vector3 _b)
        {
            return (_a - _b).magnitude;
        }

        /// <summary>
        /// Component-wise product.
        /// </summary>
        public static Vector3 Scale(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z);
        }

        /// <summary>Sum.</summary>
        public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);

        /// <summary>Difference.</summary>
        public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);

        /// <summary>Negation.</summary>
        public static Vector3 operator -(Vector3 _a) => new Vector3(-_a.x, -_a.y, -_a.z);

        /// <summary>Scale.</summary>
        public static Vector3 operator *(Vector3 _a, float _d) => new Vector3(_a.x * _d, _a.y * _d, _a.z * _d);

        /// <summary>Scale.</summary>
        public static Vector3 operator *(float _d, Vector3 _a) => new Vector3(_a.x * _d, _a.y * _d, _a.z * _d);

        /// <summary>Division by a number.</summary>
        public static Vector3 operator /(Vector3 _a, float _d) => new Vector3(_a.x / _d, _a.y / _d, _a.z / _d);

        /// <summary>Approximate equality, as Unity compares vectors.</summary>
        public static bool operator ==(Vector3 _a, Vector3 _b) => (_a - _b).magnitude < 1e-5f;

        /// <summary>Approximate inequality.</summary>
        public static bool operator !=(Vector3 _a, Vector3 _b) => !(_a == _b);

        /// <summary>Exact component equality.</summary>
        public bool Equals(Vector3 _other) => x == _other.x && y == _other.y && z == _other.z;

        /// <summary>Exact component equality.</summary>
        public override bool Equals(object _other) => _other is Vector3 v && Equals(v);

        /// <summary>Hash of the components.</summary>
        public override int GetHashCode() => HashCode.Combine(x, y, z);

        /// <summary>"(x, y, z)" with two decimals, as Unity prints it.</summary>
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
}
