// Stand-in for UnityEngine.SceneManagement (Unity engine core): Scene, SceneManager (load by name or build index, Single
// or Additive, sync or async, unload, active scene, sceneLoaded), LoadSceneMode and SceneUtility, over the host's scene
// table (Engine.RegisterScene).
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// How a scene load treats the scenes already loaded.
    /// </summary>
    public enum LoadSceneMode
    {
        /// <summary>Unloads the other scenes (except DontDestroyOnLoad objects).</summary>
        Single = 0,

        /// <summary>Adds the scene to those loaded.</summary>
        Additive = 1
    }

    /// <summary>
    /// A handle to a loaded scene.
    /// </summary>
    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData _data)
        {
            data = _data;
        }

        /// <summary>Scene name ("" for an invalid scene).</summary>
        public string name => data == null ? "" : data.name;

        /// <summary>Build index (-1 when not in the build).</summary>
        public int buildIndex => data == null ? -1 : data.buildIndex;

        /// <summary>Asset path of the scene.</summary>
        public string path => data == null ? "" : data.path;

        /// <summary>Loaded and not unloaded since.</summary>
        public bool isLoaded => data != null && data.isLoaded;

        /// <summary>The scene's handle.</summary>
        public int handle => data == null ? 0 : data.handle;

        /// <summary>True for a real scene.</summary>
        public bool IsValid()
        {
            return data != null;
        }

        /// <summary>The root objects in order.</summary>
        public GameObject[] GetRootGameObjects()
        {
            return data == null ? new GameObject[0] : data.roots.ToArray();
        }

        /// <summary>Same scene.</summary>
        public static bool operator ==(Scene _a, Scene _b)
        {
            return _a.data == _b.data;
        }

        /// <summary>Different scenes.</summary>
        public static bool operator !=(Scene _a, Scene _b)
        {
            return _a.data != _b.data;
        }

        /// <summary>Same scene.</summary>
        public override bool Equals(object _other)
        {
            return _other is Scene s && s.data == data;
        }

        /// <summary>The handle.</summary>
        public override int GetHashCode()
        {
            return handle;
        }
    }

    /// <summary>
    /// Loads and unloads scenes.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>Raised after a scene's Awakes, before its Starts.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Number of scenes in the build (the host's scene table).</summary>
        public static int sceneCountInBuildSettings => Engine.BuildSceneCount;

        /// <summary>The active scene (new objects go there).</summary>
        public static Scene GetActiveScene()
        {
            return new Scene(Engine.ActiveScene());
        }

        /// <summary>Makes a loaded scene the active one.</summary>
        public static bool SetActiveScene(Scene _scene)
        {
            return Engine.SetActive(_scene.data);
        }

        /// <summary>The loaded scene of that name, or an invalid scene.</summary>
        public static Scene GetSceneByName(string _name)
        {
            foreach (SceneData s in Engine.LoadedScenes)
            {
                if (s.name == _name || s.path == _name)
                {
                    return new Scene(s);
                }
            }
            return default;
        }

        /// <summary>The loaded scene of that build index, or an invalid scene.</summary>
        public static Scene GetSceneByBuildIndex(int _buildIndex)
        {
            foreach (SceneData s in Engine.LoadedScenes)
            {
                if (s.buildIndex == _buildIndex)
                {
                    return new Scene(s);
                }
            }
            return default;
        }

        /// <summary>Loads the scene (Single) at the start of the next frame.</summary>
        public static void LoadScene(string _sceneName)
        {
            LoadScene(_sceneName, LoadSceneMode.Single);
        }

        /// <summary>Loads the scene at the start of the next frame.</summary>
        public static void LoadScene(string _sceneName, LoadSceneMode _mode)
        {
            Engine.QueueLoad(Engine.IndexOfScene(_sceneName), _mode, true);
        }

        /// <summary>Loads the scene (Single) at the start of the next frame.</summary>
        public static void LoadScene(int _sceneBuildIndex)
        {
            LoadScene(_sceneBuildIndex, LoadSceneMode.Single);
        }

        /// <summary>Loads the scene at the start of the next frame.</summary>
        public static void LoadScene(int _sceneBuildIndex, LoadSceneMode _mode)
        {
            Engine.QueueLoad(_sceneBuildIndex, _mode, true);
        }

        /// <summary>Loads the scene (Single) over the following frames.</summary>
        public static AsyncOperation LoadSceneAsync(string _sceneName)
        {
            return LoadSceneAsync(_sceneName, LoadSceneMode.Single);
        }

        /// <summary>Loads the scene over the following frames.</summary>
        public static AsyncOperation LoadSceneAsync(string _sceneName, LoadSceneMode _mode)
        {
            return Engine.QueueLoad(Engine.IndexOfScene(_sceneName), _mode, false);
        }

        /// <summary>Loads the scene (Single) over the following frames.</summary>
        public static AsyncOperation LoadSceneAsync(int _sceneBuildIndex)
        {
            return LoadSceneAsync(_sceneBuildIndex, LoadSceneMode.Single);
        }

        /// <summary>Loads the scene over the following frames.</summary>
        public static AsyncOperation LoadSceneAsync(int _sceneBuildIndex, LoadSceneMode _mode)
        {
            return Engine.QueueLoad(_sceneBuildIndex, _mode, false);
        }

        /// <summary>Unloads the loaded scene at the start of the next frame.</summary>
        public static AsyncOperation UnloadSceneAsync(Scene _scene)
        {
            return Engine.QueueUnload(_scene.data);
        }

        /// <summary>Unloads the loaded scene of that name at the start of the next frame.</summary>
        public static AsyncOperation UnloadSceneAsync(string _sceneName)
        {
            return Engine.QueueUnload(GetSceneByName(_sceneName).data);
        }

        /// <summary>Unloads the loaded scene of that build index at the start of the next frame.</summary>
        public static AsyncOperation UnloadSceneAsync(int _sceneBuildIndex)
        {
            return Engine.QueueUnload(GetSceneByBuildIndex(_sceneBuildIndex).data);
        }

        internal static void RaiseLoaded(SceneData _scene, LoadSceneMode _mode)
        {
            sceneLoaded?.Invoke(new Scene(_scene), _mode);
        }

        internal static void ClearHandlers()
        {
            sceneLoaded = null;
        }
    }

    /// <summary>
    /// Build settings lookups.
    /// </summary>
    public static class SceneUtility
    {
        /// <summary>The path of the build scene at that index ("Assets/Scenes/Name.unity"), or "".</summary>
        public static string GetScenePathByBuildIndex(int _buildIndex)
        {
            return Engine.ScenePath(_buildIndex);
        }
    }
}
