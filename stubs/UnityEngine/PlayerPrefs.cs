// Stand-in for UnityEngine.PlayerPrefs (Unity engine core): small keyed values kept in PlayerPrefs.json in
// Application.persistentDataPath, loaded when first used and written on every change; Engine.Reset drops the cache.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Player preferences: ints, floats and strings by key.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Store store;

        static PlayerPrefs()
        {
            Engine.Resetting += () => store = null;
        }

        /// <summary>Sets an int.</summary>
        public static void SetInt(string _key, int _value)
        {
            Set(_key).ints[_key] = _value;
            Save();
        }

        /// <summary>An int, or the default when the key holds no int.</summary>
        public static int GetInt(string _key, int _defaultValue = 0) => Load().ints.TryGetValue(_key, out int v) ? v : _defaultValue;

        /// <summary>Sets a float.</summary>
        public static void SetFloat(string _key, float _value)
        {
            Set(_key).floats[_key] = _value;
            Save();
        }

        /// <summary>A float, or the default when the key holds no float.</summary>
        public static float GetFloat(string _key, float _defaultValue = 0f) => Load().floats.TryGetValue(_key, out float v) ? v : _defaultValue;

        /// <summary>Sets a string.</summary>
        public static void SetString(string _key, string _value)
        {
            Set(_key).strings[_key] = _value;
            Save();
        }

        /// <summary>A string, or the default when the key holds no string.</summary>
        public static string GetString(string _key, string _defaultValue = "") => Load().strings.TryGetValue(_key, out string v) ? v : _defaultValue;

        /// <summary>Whether the key holds a value.</summary>
        public static bool HasKey(string _key)
        {
            Store s = Load();
            return s.ints.ContainsKey(_key) || s.floats.ContainsKey(_key) || s.strings.ContainsKey(_key);
        }

        /// <summary>Removes a key.</summary>
        public static void DeleteKey(string _key)
        {
            Set(_key);
            Save();
        }

        /// <summary>Removes every key.</summary>
        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }

        /// <summary>Writes the values to PlayerPrefs.json.</summary>
        public static void Save()
        {
            File.WriteAllText(FilePath(), JsonSerializer.Serialize(Load()));
        }

        private static Store Set(string _key)
        {
            Store s = Load();
            s.ints.Remove(_key);
            s.floats.Remove(_key);
            s.strings.Remove(_key);
            return s;
        }

        private static Store Load()
        {
            if (store == null)
            {
                string path = FilePath();
                store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
            }
            return store;
        }

        private static string FilePath() => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();

            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();

            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
    }
}
