using System;
using System.Collections.Generic;
using UnityEngine;

namespace Package.CustomLibrary.Implementation.UtilitiesGen
{
    /// <summary>
    /// JsonUtility for every type: objects are written as they are, while arrays, lists, strings and other
    /// values that JsonUtility cannot write at the top level are wrapped as {"Items": ...}.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// The wrapper that carries a value JsonUtility cannot write at the top level.
        /// </summary>
        [Serializable]
        private class Wrapper<T>
        {
            public T Items;
        }

        /// <summary>
        /// Reads a value written by ToJson.
        /// </summary>
        public static T FromJson<T>(string _json)
        {
            if (NeedsWrapper(typeof(T)))
            {
                Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(_json);
                return wrapper == null ? default : wrapper.Items;
            }
            return JsonUtility.FromJson<T>(_json);
        }

        /// <summary>
        /// Writes the value as JSON.
        /// </summary>
        public static string ToJson<T>(T _data)
        {
            if (NeedsWrapper(typeof(T)))
            {
                return JsonUtility.ToJson(new Wrapper<T> { Items = _data });
            }
            return JsonUtility.ToJson(_data);
        }

        private static bool NeedsWrapper(Type _type)
        {
            return _type.IsArray
                || _type.IsPrimitive
                || _type.IsEnum
                || _type == typeof(string)
                || (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>));
        }
    }
}
