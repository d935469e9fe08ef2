// Stand-in for the Unity editor's asset database: finds the game's shipped data assets (JSON under Assets/).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// The shipped data assets that a scene's ScriptableObject fields and Resources.Load reach.
    /// Each asset is read once and kept until the engine is reset.
    /// </summary>
    internal static class ShippedAssets
    {
        private static readonly Dictionary<Type, ScriptableObject> byType = new Dictionary<Type, ScriptableObject>();
        private static readonly Dictionary<string, Object> byPath = new Dictionary<string, Object>();
        private static bool hooked;

        /// <summary>
        /// The shipped asset of a ScriptableObject type (Assets/TypeName.json), or null.
        /// </summary>
        public static ScriptableObject ForType(Type type)
        {
            Hook();
            if (byType.TryGetValue(type, out ScriptableObject cached))
            {
                return cached;
            }
            string file = Path.Combine(Folder(), type.Name + ".json");
            ScriptableObject asset = File.Exists(file) ? AssetReader.Read(File.ReadAllText(file), type) as ScriptableObject : null;
            byType[type] = asset;
            return asset;
        }

        /// <summary>
        /// The asset at a Resources path (Assets/Resources/path.json), or null. A component type gives
        /// that component of the prefab's root.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            Hook();
            if (!byPath.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(Folder(), "Resources", path + ".json");
                asset = File.Exists(file) ? AssetReader.Read(File.ReadAllText(file), typeof(Object)) : null;
                byPath[path] = asset;
            }
            if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(type))
            {
                return prefab.GetComponent(type);
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// The Assets folder: GAME_ASSETS_DIR, else the first folder above the program that holds "Assets".
        /// </summary>
        private static string Folder()
        {
            string setting = Environment.GetEnvironmentVariable("GAME_ASSETS_DIR");
            if (!string.IsNullOrEmpty(setting))
            {
                return setting;
            }
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "Assets")))
            {
                dir = dir.Parent;
            }
            return dir == null ? "Assets" : Path.Combine(dir.FullName, "Assets");
        }

        private static void Hook()
        {
            if (hooked)
            {
                return;
            }
            hooked = true;
            Engine.Resetting += () =>
            {
                byType.Clear();
                byPath.Clear();
            };
        }
    }
}
