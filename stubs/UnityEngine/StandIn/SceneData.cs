// Stand-in for a Unity scene's runtime data (behind the SceneManagement.Scene handle): its roots in order and its state.
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// A loaded scene (or the DontDestroyOnLoad scene, or the pseudo-scene of prefab assets).
    /// </summary>
    internal sealed class SceneData
    {
        private static int nextHandle;

        /// <summary>Unique handle.</summary>
        internal readonly int handle = ++nextHandle;

        /// <summary>Scene name.</summary>
        internal string name;

        /// <summary>Build index, -1 when not in the build.</summary>
        internal int buildIndex = -1;

        /// <summary>Asset path.</summary>
        internal string path = "";

        /// <summary>Loaded and not unloaded since.</summary>
        internal bool isLoaded = true;

        /// <summary>Being built: its objects get no messages yet.</summary>
        internal bool loading;

        /// <summary>The pseudo-scene of prefab assets: never live.</summary>
        internal bool isAsset;

        /// <summary>Root objects in order.</summary>
        internal readonly List<GameObject> roots = new List<GameObject>();
    }
}
