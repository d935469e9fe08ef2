// Stand-in for the GameSparks Unity SDK's real-time data types (namespace GameSparks.RT): RTData and RTVector.
using System;
using System.Collections.Generic;

namespace GameSparks.RT
{
    /// <summary>
    /// A packet's data: values kept by index.
    /// </summary>
    public class RTData : IDisposable
    {
        private readonly Dictionary<uint, RTVector> vectors = new Dictionary<uint, RTVector>();

        /// <summary>
        /// Keeps a vector at an index and returns this data.
        /// </summary>
        public RTData SetRTVector(uint _index, RTVector _value)
        {
            vectors[_index] = _value;
            return this;
        }

        /// <summary>
        /// The vector at an index, or null.
        /// </summary>
        public RTVector? GetRTVector(uint _index)
        {
            RTVector value;
            return vectors.TryGetValue(_index, out value) ? value : (RTVector?)null;
        }

        /// <summary>
        /// Drops every value.
        /// </summary>
        public void Dispose()
        {
            vectors.Clear();
        }
    }

    /// <summary>
    /// A vector of two to four components; those not given are null.
    /// </summary>
    public struct RTVector
    {
        /// <summary>First component.</summary>
        public float? x;

        /// <summary>Second component.</summary>
        public float? y;

        /// <summary>Third component, null for a two-component vector.</summary>
        public float? z;

        /// <summary>Fourth component, null unless four were given.</summary>
        public float? w;

        /// <summary>Two components.</summary>
        public RTVector(float _x, float _y)
        {
            x = _x;
            y = _y;
            z = null;
            w = null;
        }

        /// <summary>Three components.</summary>
        public RTVector(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
            w = null;
        }

        /// <summary>Four components.</summary>
        public RTVector(float _x, float _y, float _z, float _w)
        {
            x = _x;
            y = _y;
            z = _z;
            w = _w;
        }
    }
}
