// Stand-in for UnityEngine.Mathf (Unity engine core): float maths helpers.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Float maths helpers.
    /// </summary>
    public struct Mathf
    {
        /// <summary>Pi.</summary>
        public const float PI = (float)Math.PI;

        /// <summary>Degrees to radians.</summary>
        public const float Deg2Rad = PI / 180f;

        /// <summary>Radians to degrees.</summary>
        public const float Rad2Deg = 57.29578f;

        /// <summary>Positive infinity.</summary>
        public const float Infinity = float.PositiveInfinity;

        /// <summary>The smallest positive float.</summary>
        public static readonly float Epsilon = float.Epsilon;

        /// <summary>a + (b - a) * t, t clamped to [0, 1].</summary>
        public static float Lerp(float _a, float _b, float _t) => _a + (_b - _a) * Clamp01(_t);

        /// <summary>a + (b - a) * t.</summary>
        public static float LerpUnclamped(float _a, float _b, float _t) => _a + (_b - _a) * _t;

        /// <summary>Where value lies between a and b, clamped to [0, 1]; 0 when a == b.</summary>
        public static float InverseLerp(float _a, float _b, float _value) => _a != _b ? Clamp01((_value - _a) / (_b - _a)) : 0f;

        /// <summary>Whether two floats are equal within a relative tolerance.</summary>
        public static bool Approximately(float _a, float _b) => Math.Abs(_b - _a) < Math.Max(1E-06f * Math.Max(Math.Abs(_a), Math.Abs(_b)), Epsilon * 8f);

        /// <summary>Clamps to [0, 1].</summary>
        public static float Clamp01(float _value) => _value < 0f ? 0f : (_value > 1f ? 1f : _value);

        /// <summary>Clamps to [min, max].</summary>
        public static float Clamp(float _value, float _min, float _max) => _value < _min ? _min : (_value > _max ? _max : _value);

        /// <summary>Clamps to [min, max].</summary>
        public static int Clamp(int _value, int _min, int _max) => _value < _min ? _min : (_value > _max ? _max : _value);

        /// <summary>Arc tangent of y / x in radians.</summary>
        public static float Atan2(float _y, float _x) => (float)Math.Atan2(_y, _x);

        /// <summary>Sine.</summary>
        public static float Sin(float _f) => (float)Math.Sin(_f);

        /// <summary>Cosine.</summary>
        public static float Cos(float _f) => (float)Math.Cos(_f);

        /// <summary>Square root.</summary>
        public static float Sqrt(float _f) => (float)Math.Sqrt(_f);

        /// <summary>f to the power p.</summary>
        public static float Pow(float _f, float _p) => (float)Math.Pow(_f, _p);

        /// <summary>e to the power.</summary>
        public static float Exp(float _power) => (float)Math.Exp(_power);

        /// <summary>Absolute value.</summary>
        public static float Abs(float _f) => Math.Abs(_f);

        /// <summary>Absolute value.</summary>
        public static int Abs(int _value) => Math.Abs(_value);

        /// <summary>Larger of two.</summary>
        public static float Max(float _a, float _b) => _a > _b ? _a : _b;

        /// <summary>Largest of several (0 when none).</summary>
        public static float Max(params float[] _values)
        {
            if (_values.Length == 0)
            {
                return 0f;
            }
            float m = _values[0];
            for (int i = 1; i < _values.Length; i++)
            {
                if (_values[i] > m)
                {
                    m = _values[i];
                }
            }
            return m;
        }

        /// <summary>Larger of two.</summary>
        public static int Max(int _a, int _b) => _a > _b ? _a : _b;

        /// <summary>Smaller of two.</summary>
        public static float Min(float _a, float _b) => _a < _b ? _a : _b;

        /// <summary>Smaller of two.</summary>
        public static int Min(int _a, int _b) => _a < _b ? _a : _b;

        /// <summary>Rounds half to even, as Unity does.</summary>
        public static float Round(float _f) => (float)Math.Round(_f);

        /// <summary>Rounds half to even, as an int.</summary>
        public static int RoundToInt(float _f) => (int)Math.Round(_f);

        /// <summary>Largest int not above f.</summary>
        public static int FloorToInt(float _f) => (int)Math.Floor(_f);

        /// <summary>Smallest int not below f.</summary>
        public static int CeilToInt(float _f) => (int)Math.Ceiling(_f);
    }
}
