// Stand-in for the Unity player loop (Unity engine core): the scene table and loader, the frame (Start, Update,
// coroutines, LateUpdate, OnGUI, deferred Destroy) on a simulated clock, and the object registry. The host and the
// tests drive it through the public members of Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// The engine control surface: scene table, boot, frames, reset and object lookup.
    /// </summary>
    public static class Engine
    {
        private sealed class SceneOperation : AsyncOperation
        {
            internal int buildIndex;
            internal LoadSceneMode mode;
            internal bool sync;
            internal SceneData unload;
        }

        private static readonly SortedDictionary<int, KeyValuePair<string, Action>> table = new SortedDictionary<int, KeyValuePair<string, Action>>();

        private static readonly List<SceneData> loaded = new List<SceneData>();

        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();

        private static readonly List<Object> pendingDestroy = new List<Object>();

        private static readonly List<SceneOperation> pendingLoads = new List<SceneOperation>();

        private static SceneData active;

        private static SceneData keptScene;

        private static SceneData loadingScene;

        /// <summary>The pseudo-scene of prefab assets (never live).</summary>
        internal static readonly SceneData AssetScene = new SceneData { name = "Assets", isAsset = true };

        /// <summary>Raised by Reset after every object was destroyed: other stand-ins clear their static state.</summary>
        public static event Action Resetting;

        /// <summary>True while edit-mode tools run (Application.isPlaying is false): only [ExecuteInEditMode] scripts get messages.</summary>
        public static bool EditMode { get; set; }

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>
        /// Adds a scene to the build: build creates its objects and sets their inspector values.
        /// </summary>
        public static void RegisterScene(int _buildIndex, string _name, Action _build)
        {
            table[_buildIndex] = new KeyValuePair<string, Action>(_name, _build);
        }

        /// <summary>
        /// Loads that build scene (Single) at once.
        /// </summary>
        public static void Boot(int _buildIndex = 0)
        {
            LoadNow(_buildIndex, LoadSceneMode.Single);
        }

        /// <summary>
        /// Runs one frame of 1/60 s: pending scene loads, Start of new behaviours, Update, coroutines, LateUpdate, OnGUI,
        /// end-of-frame coroutines, deferred Destroy, then Input's one-frame flags are cleared.
        /// </summary>
        public static void Frame()
        {
            Time.Advance();
            RunLoads();
            RunStarts();
            Broadcast("Update");
            Scheduler.ResumeAll(false);
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            Scheduler.ResumeAll(true);
            RunDestroys();
            behaviours.RemoveAll(b => b.destroyed);
            Input.EndFrame();
        }

        /// <summary>
        /// Runs frames until that many seconds of real (unscaled) time have passed.
        /// </summary>
        public static void Wait(float _seconds)
        {
            double end = Time.realtime + _seconds - 1e-6;
            while (Time.realtime < end)
            {
                Frame();
            }
        }

        /// <summary>
        /// Destroys every object (OnDestroy runs), forgets the loaded scenes, the scene table and the clock, then raises
        /// Resetting. Prefab assets stay.
        /// </summary>
        public static void Reset()
        {
            List<SceneData> scenes = new List<SceneData>(loaded);
            if (keptScene != null)
            {
                scenes.Add(keptScene);
            }
            foreach (SceneData s in scenes)
            {
                foreach (GameObject root in s.roots.ToArray())
                {
                    DestroyNow(root);
                }
            }
            loaded.Clear();
            active = null;
            keptScene = null;
            loadingScene = null;
            table.Clear();
            pendingStart.Clear();
            pendingDestroy.Clear();
            pendingLoads.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            Scheduler.Clear();
            SceneManager.ClearHandlers();
            Time.Clear();
            QuitRequested = false;
            EditMode = false;
            Resetting?.Invoke();
        }

        /// <summary>
        /// The object at that path of names ("Root/Child/Grandchild") in the loaded scenes (the active one first) or among
        /// the DontDestroyOnLoad objects; an active match is preferred; null if none.
        /// </summary>
        public static GameObject Find(string _path)
        {
            string[] parts = _path.Trim('/').Split('/');
            GameObject firstInactive = null;
            foreach (GameObject root in Roots())
            {
                GameObject found = FindBelow(root, parts, 0, ref firstInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return firstInactive;
        }

        private static GameObject FindBelow(GameObject _go, string[] _parts, int _index, ref GameObject _firstInactive)
        {
            if (_go.name != _parts[_index])
            {
                return null;
            }
            if (_index == _parts.Length - 1)
            {
                if (_go.activeInHierarchy)
                {
                    return _go;
                }
                if (_firstInactive == null)
                {
                    _firstInactive = _go;
                }
                return null;
            }
            foreach (Transform child in _go.transform.children.ToArray())
            {
                GameObject found = FindBelow(child.owner, _parts, _index + 1, ref _firstInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Every live object: the loaded scenes in load order, then the DontDestroyOnLoad objects; roots in order, each
        /// followed by its descendants depth-first.
        /// </summary>
        public static IEnumerable<GameObject> AllObjects
        {
            get
            {
                List<GameObject> all = new List<GameObject>();
                foreach (SceneData s in loaded)
                {
                    foreach (GameObject root in s.roots)
                    {
                        AddTree(root, all);
                    }
                }
                if (keptScene != null)
                {
                    foreach (GameObject root in keptScene.roots)
                    {
                        AddTree(root, all);
                    }
                }
                return all;
            }
        }

        private static void AddTree(GameObject _go, List<GameObject> _into)
        {
            _into.Add(_go);
            foreach (Transform child in _go.transform.children)
            {
                AddTree(child.owner, _into);
            }
        }

        private static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            if (active != null)
            {
                roots.AddRange(active.roots);
            }
            foreach (SceneData s in loaded)
            {
                if (s != active)
                {
                    roots.AddRange(s.roots);
                }
            }
            if (keptScene != null)
            {
                roots.AddRange(keptScene.roots);
            }
            return roots;
        }

        /// <summary>
        /// A prefab asset: a game object in no scene that never gets Awake, Start or Update; Instantiate makes live clones.
        /// </summary>
        public static GameObject CreateAsset(string _name)
        {
            return new GameObject(_name, AssetScene);
        }

        // ---- scenes ----

        /// <summary>The loaded scenes in load order (not the DontDestroyOnLoad one).</summary>
        internal static List<SceneData> LoadedScenes => loaded;

        /// <summary>Number of build scenes (highest index + 1).</summary>
        internal static int BuildSceneCount
        {
            get
            {
                int count = 0;
                foreach (int index in table.Keys)
                {
                    count = Math.Max(count, index + 1);
                }
                return count;
            }
        }

        /// <summary>The path of a build scene, or "".</summary>
        internal static string ScenePath(int _buildIndex)
        {
            return table.TryGetValue(_buildIndex, out KeyValuePair<string, Action> entry) ? "Assets/Scenes/" + entry.Key + ".unity" : "";
        }

        /// <summary>The build index of a scene name or path, or -1.</summary>
        internal static int IndexOfScene(string _nameOrPath)
        {
            foreach (KeyValuePair<int, KeyValuePair<string, Action>> entry in table)
            {
                if (entry.Value.Key == _nameOrPath || ScenePath(entry.Key) == _nameOrPath)
                {
                    return entry.Key;
                }
            }
            return -1;
        }

        /// <summary>The active scene; an empty "Untitled" scene when none was loaded.</summary>
        internal static SceneData ActiveScene()
        {
            if (active == null)
            {
                active = new SceneData { name = "Untitled" };
                loaded.Add(active);
            }
            return active;
        }

        /// <summary>Makes a loaded scene the active one.</summary>
        internal static bool SetActive(SceneData _scene)
        {
            if (_scene == null || !loaded.Contains(_scene))
            {
                return false;
            }
            active = _scene;
            return true;
        }

        /// <summary>The scene new game objects go to: the one being built, else the active one.</summary>
        internal static SceneData SceneForNewObjects()
        {
            return loadingScene ?? ActiveScene();
        }

        /// <summary>Queues a load; sync ones happen at the next frame's start, async ones over the following frames.</summary>
        internal static AsyncOperation QueueLoad(int _buildIndex, LoadSceneMode _mode, bool _sync)
        {
            if (!table.ContainsKey(_buildIndex))
            {
                Debug.LogError("Scene with build index " + _buildIndex + " couldn't be loaded because it is not in the build.");
                return null;
            }
            SceneOperation op = new SceneOperation { buildIndex = _buildIndex, mode = _mode, sync = _sync };
            pendingLoads.Add(op);
            return op;
        }

        /// <summary>Queues an unload for the next frame's start.</summary>
        internal static AsyncOperation QueueUnload(SceneData _scene)
        {
            if (_scene == null || !loaded.Contains(_scene))
            {
                return null;
            }
            SceneOperation op = new SceneOperation { unload = _scene };
            pendingLoads.Add(op);
            return op;
        }

        private static void RunLoads()
        {
            foreach (SceneOperation op in pendingLoads.ToArray())
            {
                op.frames++;
                if (op.unload != null)
                {
                    pendingLoads.Remove(op);
                    Unload(op.unload);
                    op.Finish();
                    continue;
                }
                if (!op.sync)
                {
                    op.progress = Math.Min(0.9f, op.frames * 0.45f);
                    if (op.frames < 2 || !op.allowSceneActivation)
                    {
                        break;
                    }
                }
                pendingLoads.Remove(op);
                LoadNow(op.buildIndex, op.mode);
                op.Finish();
            }
        }

        private static void LoadNow(int _buildIndex, LoadSceneMode _mode)
        {
            if (!table.TryGetValue(_buildIndex, out KeyValuePair<string, Action> entry))
            {
                throw new ArgumentException("No scene registered at build index " + _buildIndex);
            }
            if (_mode == LoadSceneMode.Single)
            {
                foreach (SceneData s in loaded.ToArray())
                {
                    Unload(s);
                }
            }
            SceneData scene = new SceneData { name = entry.Key, buildIndex = _buildIndex, path = ScenePath(_buildIndex), loading = true };
            loaded.Add(scene);
            if (_mode == LoadSceneMode.Single || active == null)
            {
                active = scene;
            }
            loadingScene = scene;
            try
            {
                entry.Value?.Invoke();
                SceneFiller.Fill(scene);
            }
            finally
            {
                loadingScene = null;
                scene.loading = false;
            }
            List<Component> components = new List<Component>();
            foreach (GameObject root in scene.roots.ToArray())
            {
                SceneFiller.Collect(root, components);
            }
            components.Sort((a, b) => a.GetInstanceID().CompareTo(b.GetInstanceID()));
            foreach (Component c in components)
            {
                if (!c.destroyed && c.owner.activeInHierarchy && c.owner.IsLive)
                {
                    Wake(c);
                }
            }
            SceneManager.RaiseLoaded(scene, _mode);
        }

        private static void Unload(SceneData _scene)
        {
            foreach (GameObject root in _scene.roots.ToArray())
            {
                DestroyNow(root);
            }
            _scene.isLoaded = false;
            loaded.Remove(_scene);
            if (active == _scene)
            {
                active = loaded.Count > 0 ? loaded[0] : null;
            }
        }

        /// <summary>Moves a root object to another scene's roots.</summary>
        internal static void MoveRoot(GameObject _root, SceneData _scene)
        {
            _root.sceneData.roots.Remove(_root);
            _root.sceneData = _scene;
            _scene.roots.Add(_root);
        }

        /// <summary>Moves the object's root to the DontDestroyOnLoad scene.</summary>
        internal static void KeepOnLoad(Object _target)
        {
            GameObject go = _target as GameObject;
            if (go == null && _target is Component c)
            {
                go = c.owner;
            }
            if (go == null)
            {
                return;
            }
            GameObject root = go.transform.root.owner;
            if (root.sceneData.isAsset)
            {
                return;
            }
            if (keptScene == null)
            {
                keptScene = new SceneData { name = "DontDestroyOnLoad" };
            }
            bool wasActive = root.activeInHierarchy && root.IsLive;
            MoveRoot(root, keptScene);
            ActivityChanged(root, wasActive);
        }

        // ---- lifecycle ----

        /// <summary>Registers a new component; a live active object's script gets Awake and OnEnable at once.</summary>
        internal static void ComponentAdded(Component _c)
        {
            if (_c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
            if (_c.owner.activeInHierarchy && _c.owner.IsLive)
            {
                Wake(_c);
            }
        }

        /// <summary>Awake (once) and OnEnable (when enabled) of a component on a live active object; Start is queued.</summary>
        private static void Wake(Component _c)
        {
            if (!(_c is MonoBehaviour mb))
            {
                _c.awoken = true;
                return;
            }
            if (EditMode && !mb.GetType().IsDefined(typeof(ExecuteInEditMode), true))
            {
                // In the editor outside play mode only [ExecuteInEditMode] scripts get their messages.
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Send(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.owner.activeInHierarchy)
            {
                mb.enableCalled = true;
                Messages.Send(mb, "OnEnable");
            }
            if (!mb.started && mb.enableCalled)
            {
                pendingStart.Add(mb);
            }
        }

        /// <summary>Runs the activation messages when an object's activity (active and live) changed.</summary>
        internal static void ActivityChanged(GameObject _go, bool _wasActive)
        {
            bool now = _go.activeInHierarchy && _go.IsLive;
            if (now && !_wasActive)
            {
                ActivateTree(_go);
            }
            else if (!now && _wasActive)
            {
                DisableTree(_go);
            }
        }

        private static void ActivateTree(GameObject _go)
        {
            if (!_go.activeSelf)
            {
                return;
            }
            foreach (Component c in _go.components.ToArray())
            {
                if (_go.activeInHierarchy && !c.destroyed)
                {
                    Wake(c);
                }
            }
            foreach (Transform child in _go.transform.children.ToArray())
            {
                ActivateTree(child.owner);
            }
        }

        /// <summary>OnDisable of every enabled script in the tree; their coroutines stop.</summary>
        private static void DisableTree(GameObject _go)
        {
            foreach (Component c in _go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Scheduler.StopAll(mb);
                    if (mb.enableCalled)
                    {
                        mb.enableCalled = false;
                        Messages.Send(mb, "OnDisable");
                    }
                }
            }
            foreach (Transform child in _go.transform.children.ToArray())
            {
                DisableTree(child.owner);
            }
        }

        /// <summary>OnEnable or OnDisable after a behaviour's enabled flag changed.</summary>
        internal static void EnabledChanged(Behaviour _b)
        {
            if (!(_b is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !mb.owner.activeInHierarchy || !mb.owner.IsLive)
            {
                return;
            }
            if (mb.enabled)
            {
                Wake(mb);
            }
            else if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Messages.Send(mb, "OnDisable");
            }
        }

        private static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.started || mb.destroyed || !mb.isActiveAndEnabled || !mb.owner.IsLive)
                    {
                        continue;
                    }
                    mb.started = true;
                    if (Messages.Send(mb, "Start") is IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
        }

        private static void Broadcast(string _message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.isActiveAndEnabled && Messages.Find(mb.GetType(), _message) != null && mb.owner.IsLive)
                {
                    Messages.Send(mb, _message);
                }
            }
        }

        // ---- destruction ----

        /// <summary>Queues an object for destruction at the end of the frame.</summary>
        internal static void DestroyLater(Object _obj)
        {
            if (!Object.IsNull(_obj) && !pendingDestroy.Contains(_obj))
            {
                pendingDestroy.Add(_obj);
            }
        }

        private static void RunDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
        }

        /// <summary>Destroys an object at once: OnDisable and OnDestroy of its scripts, then it equals null.</summary>
        internal static void DestroyNow(Object _obj)
        {
            if (Object.IsNull(_obj))
            {
                return;
            }
            if (_obj is GameObject go)
            {
                DisableTree(go);
                SendDestroy(go);
                Transform t = go.transform;
                if (t.parentTransform != null)
                {
                    t.parentTransform.children.Remove(t);
                    t.parentTransform = null;
                }
                else
                {
                    go.sceneData.roots.Remove(go);
                }
                go.sceneData = null;
                MarkDestroyed(go);
            }
            else if (_obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed; destroy the game object instead.");
            }
            else if (_obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Scheduler.StopAll(mb);
                    if (mb.enableCalled)
                    {
                        mb.enableCalled = false;
                        Messages.Send(mb, "OnDisable");
                    }
                    if (mb.awoken)
                    {
                        Messages.Send(mb, "OnDestroy");
                    }
                }
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
            else
            {
                if (_obj is ScriptableObject)
                {
                    Messages.Send(_obj, "OnDestroy");
                }
                _obj.destroyed = true;
            }
        }

        private static void SendDestroy(GameObject _go)
        {
            foreach (Component c in _go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                {
                    Messages.Send(mb, "OnDestroy");
                }
            }
            foreach (Transform child in _go.transform.children.ToArray())
            {
                SendDestroy(child.owner);
            }
        }

        private static void MarkDestroyed(GameObject _go)
        {
            _go.destroyed = true;
            foreach (Component c in _go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in _go.transform.children)
            {
                MarkDestroyed(child.owner);
            }
        }
    }
}
