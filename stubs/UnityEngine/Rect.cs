// Stand-in for UnityEngine.Rect (Unity engine core): a 2D rectangle.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 2D rectangle by position and size.
    /// </summary>
    [Serializable]
    public struct Rect
    {
        /// <summary>Left.</summary>
        public float x;

        /// <summary>Top (GUI) or bottom.</summary>
        public float y;

        /// <summary>Width.</summary>
        public float width;

        /// <summary>Height.</summary>
        public float height;

        /// <summary>
        /// Makes a rectangle.
        /// </summary>
        public Rect(float _x, float _y, float _width, float _height)
        {
            x = _x;
            y = _y;
            width = _width;
            height = _height;
        }
    }
}
