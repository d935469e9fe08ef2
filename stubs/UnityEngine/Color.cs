// Stand-in for UnityEngine.Color and UnityEngine.Color32 (Unity engine core): RGBA colours with real maths.
using System;

namespace UnityEngine
{
    /// <summary>
    /// An RGBA colour with float components in [0, 1].
    /// </summary>
    [Serializable]
    public struct Color : IEquatable<Color>
    {
        /// <summary>Red.</summary>
        public float r;

        /// <summary>Green.</summary>
        public float g;

        /// <summary>Blue.</summary>
        public float b;

        /// <summary>Alpha.</summary>
        public float a;

        /// <summary>
        /// Makes a colour from its components.
        /// </summary>
        public Color(float _r, float _g, float _b, float _a)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }

        /// <summary>
        /// Makes an opaque colour.
        /// </summary>
        public Color(float _r, float _g, float _b)
        {
            r = _r;
            g = _g;
            b = _b;
            a = 1f;
        }

        /// <summary>(1, 1, 1, 1).</summary>
        public static Color white => new Color(1f, 1f, 1f, 1f);

        /// <summary>(0, 0, 0, 1).</summary>
        public static Color black => new Color(0f, 0f, 0f, 1f);

        /// <summary>(1, 0, 0, 1).</summary>
        public static Color red => new Color(1f, 0f, 0f, 1f);

        /// <summary>(0, 1, 0, 1).</summary>
        public static Color green => new Color(0f, 1f, 0f, 1f);

        /// <summary>(0, 0, 1, 1).</summary>
        public static Color blue => new Color(0f, 0f, 1f, 1f);

        /// <summary>(1, 0.92, 0.016, 1), Unity's yellow.</summary>
        public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f, 1f);

        /// <summary>(0.5, 0.5, 0.5, 1).</summary>
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);

        /// <summary>(0, 0, 0, 0).</summary>
        public static Color clear => new Color(0f, 0f, 0f, 0f);

        /// <summary>
        /// Interpolates between two colours, t clamped to [0, 1].
        /// </summary>
        public static Color Lerp(Color _a, Color _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return new Color(_a.r + (_b.r - _a.r) * _t, _a.g + (_b.g - _a.g) * _t, _a.b + (_b.b - _a.b) * _t, _a.a + (_b.a - _a.a) * _t);
        }

        /// <summary>Sum.</summary>
        public static Color operator +(Color _a, Color _b) => new Color(_a.r + _b.r, _a.g + _b.g, _a.b + _b.b, _a.a + _b.a);

        /// <summary>Difference.</summary>
        public static Color operator -(Color _a, Color _b) => new Color(_a.r - _b.r, _a.g - _b.g, _a.b - _b.b, _a.a - _b.a);

        /// <summary>Component-wise product.</summary>
        public static Color operator *(Color _a, Color _b) => new Color(_a.r * _b.r, _a.g * _b.g, _a.b * _b.b, _a.a * _b.a);

        /// <summary>Scale.</summary>
        public static Color operator *(Color _a, float _d) => new Color(_a.r * _d, _a.g * _d, _a.b * _d, _a.a * _d);

        /// <summary>Approximate equality, as Unity compares colours.</summary>
        public static bool operator ==(Color _a, Color _b)
        {
            float dr = _a.r - _b.r, dg = _a.g - _b.g, db = _a.b - _b.b, da = _a.a - _b.a;
            return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
        }

        /// <summary>Approximate inequality.</summary>
        public static bool operator !=(Color _a, Color _b) => !(_a == _b);

        /// <summary>Exact component equality.</summary>
        public bool Equals(Color _other) => r == _other.r && g == _other.g && b == _other.b && a == _other.a;

        /// <summary>Exact component equality.</summary>
        public override bool Equals(object _other) => _other is Color c && Equals(c);

        /// <summary>Hash of the components.</summary>
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);

        /// <summary>"RGBA(r, g, b, a)" as Unity prints it.</summary>
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    /// <summary>
    /// An RGBA colour with byte components.
    /// </summary>
    [Serializable]
    public struct Color32
    {
        /// <summary>Red.</summary>
        public byte r;

        /// <summary>Green.</summary>
        public byte g;

        /// <summary>Blue.</summary>
        public byte b;

        /// <summary>Alpha.</summary>
        public byte a;

        /// <summary>
        /// Makes a colour from its components.
        /// </summary>
        public Color32(byte _r, byte _g, byte _b, byte _a)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }

        /// <summary>Components divided by 255.</summary>
        public static implicit operator Color(Color32 _c) => new Color(_c.r / 255f, _c.g / 255f, _c.b / 255f, _c.a / 255f);

        /// <summary>Components clamped and scaled to 0..255.</summary>
        public static implicit operator Color32(Color _c) => new Color32(ToByte(_c.r), ToByte(_c.g), ToByte(_c.b), ToByte(_c.a));

        private static byte ToByte(float _f) => (byte)Math.Round(Mathf.Clamp01(_f) * 255f);
    }
}
