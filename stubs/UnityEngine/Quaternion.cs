// Stand-in for UnityEngine.Quaternion (Unity engine core): rotations with real maths (Unity's Z, X, Y Euler order).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A rotation.
    /// </summary>
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>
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
        /// Makes a quaternion from its components.
        /// </summary>
        public Quaternion(float _x, float _y, float _z, float _w)
        {
            x = _x;
            y = _y;
            z = _z;
            w = _w;
        }

        /// <summary>No rotation.</summary>
        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        /// <summary>
        /// A rotation of z degrees about z, then x about x, then y about y (Unity's order).
        /// </summary>
        public static Quaternion Euler(float _x, float _y, float _z)
        {
            double hx = _x * Mathf.Deg2Rad * 0.5, hy = _y * Mathf.Deg2Rad * 0.5, hz = _z * Mathf.Deg2Rad * 0.5;
            Quaternion qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
            Quaternion qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
            Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
            return qy * qx * qz;
        }

        /// <summary>
        /// Euler(euler.x, euler.y, euler.z).
        /// </summary>
        public static Quaternion Euler(Vector3 _euler)
        {
            return Euler(_euler.x, _euler.y, _euler.z);
        }

        /// <summary>
        /// The Euler angles of this rotation in degrees, each in [0, 360).
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                float m12 = 2f * (y * z - w * x);
                float ex, ey, ez;
                if (Math.Abs(m12) < 0.99999f)
                {
                    ex = (float)Math.Asin(-m12);
                    ey = (float)Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                    ez = (float)Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
                }
                else
                {
                    ex = m12 < 0f ? (float)Math.PI / 2f : -(float)Math.PI / 2f;
                    ey = (float)Math.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
                    ez = 0f;
                }
                return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
            }
            set
            {
                this = Euler(value);
            }
        }

        /// <summary>
        /// The inverse rotation.
        /// </summary>
        public static Quaternion Inverse(Quaternion _q)
        {
            float n = _q.x * _q.x + _q.y * _q.y + _q.z * _q.z + _q.w * _q.w;
            return new Quaternion(-_q.x / n, -_q.y / n, -_q.z / n, _q.w / n);
        }

        /// <summary>
        /// Spherical interpolation, t clamped to [0, 1].
        /// </summary>
        public static Quaternion Slerp(Quaternion _a, Quaternion _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            float dot = _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w;
            if (dot < 0f)
            {
                _b = new Quaternion(-_b.x, -_b.y, -_b.z, -_b.w);
                dot = -dot;
            }
            float wa, wb;
            if (dot > 0.9995f)
            {
                wa = 1f - _t;
                wb = _t;
            }
            else
            {
                double angle = Math.Acos(dot);
                double s = Math.Sin(angle);
                wa = (float)(Math.Sin((1f - _t) * angle) / s);
                wb = (float)(Math.Sin(_t * angle) / s);
            }
            Quaternion r = new Quaternion(_a.x * wa + _b.x * wb, _a.y * wa + _b.y * wb, _a.z * wa + _b.z * wb, _a.w * wa + _b.w * wb);
            float len = (float)Math.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
            return new Quaternion(r.x / len, r.y / len, r.z / len, r.w / len);
        }

        /// <summary>Rotation b followed by rotation a.</summary>
        public static Quaternion operator *(Quaternion _a, Quaternion _b)
        {
            return new Quaternion(
                _a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
                _a.w * _b.y - _a.x * _b.z + _a.y * _b.w + _a.z * _b.x,
                _a.w * _b.z + _a.x * _b.y - _a.y * _b.x + _a.z * _b.w,
                _a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
        }

        /// <summary>A point rotated by q.</summary>
        public static Vector3 operator *(Quaternion _q, Vector3 _v)
        {
            float tx = 2f * (_q.y * _v.z - _q.z * _v.y);
            float ty = 2f * (_q.z * _v.x - _q.x * _v.z);
            float tz = 2f * (_q.x * _v.y - _q.y * _v.x);
            return new Vector3(
                _v.x + _q.w * tx + (_q.y * tz - _q.z * ty),
                _v.y + _q.w * ty + (_q.z * tx - _q.x * tz),
                _v.z + _q.w * tz + (_q.x * ty - _q.y * tx));
        }

        /// <summary>Same rotation (within Unity's tolerance).</summary>
        public static bool operator ==(Quaternion _a, Quaternion _b) => _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w > 0.999999f;

        /// <summary>Different rotation.</summary>
        public static bool operator !=(Quaternion _a, Quaternion _b) => !(_a == _b);

        /// <summary>Exact component equality.</summary>
        public bool Equals(Quaternion _other) => x == _other.x && y == _other.y && z == _other.z && w == _other.w;

        /// <summary>Exact component equality.</summary>
        public override bool Equals(object _other) => _other is Quaternion q && Equals(q);

        /// <summary>Hash of the components.</summary>
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);

        /// <summary>"(x, y, z, w)".</summary>
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);

        private static float Wrap(float _degrees)
        {
            float d = _degrees % 360f;
            if (d < 0f)
            {
                d += 360f;
            }
            return d >= 359.9999f ? 0f : d;
        }
    }
}
