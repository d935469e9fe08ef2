// Stand-in for UnityEngine.GameObject (Unity engine core): components, activation with the MonoBehaviour messages,
// tag, scene membership. Every game object carries a RectTransform (this game is all UI), which is also its Transform.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// An object in a scene: a transform and a list of components.
    /// </summary>
    public sealed class GameObject : Object
    {
        /// <summary>The components, the transform first.</summary>
        internal readonly List<Component> components = new List<Component>();

        /// <summary>The scene of a root object (children follow their root).</summary>
        internal SceneData sceneData;

        private bool active = true;

        private RectTransform ownTransform;

        /// <summary>
        /// A new object named "New Game Object".
        /// </summary>
        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// A new object in the active scene (or the scene being loaded).
        /// </summary>
        public GameObject(string _name) : this(_name, Engine.SceneForNewObjects())
        {
        }

        /// <summary>
        /// A new object with these components added.
        /// </summary>
        public GameObject(string _name, params Type[] _components) : this(_name)
        {
            foreach (Type t in _components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string _name, SceneData _scene)
        {
            name = _name;
            ownTransform = new RectTransform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            sceneData = _scene;
            _scene.roots.Add(this);
        }

        /// <summary>The object's transform (a RectTransform).</summary>
        public Transform transform => ownTransform;

        /// <summary>This object (Unity lets a game object answer .gameObject).</summary>
        public GameObject gameObject => this;

        /// <summary>The tag, "Untagged" by default.</summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>The object's own active flag.</summary>
        public bool activeSelf => active;

        /// <summary>Active itself and every parent active.</summary>
        public bool activeInHierarchy => active && (ownTransform.parentTransform == null || ownTransform.parentTransform.owner.activeInHierarchy);

        /// <summary>The scene the object belongs to (default for prefab assets).</summary>
        public Scene scene
        {
            get
            {
                SceneData s = RootScene;
                return s == null || s.isAsset ? default : new Scene(s);
            }
        }

        /// <summary>The scene of this object's root.</summary>
        internal SceneData RootScene
        {
            get
            {
                Transform t = ownTransform;
                while (t.parentTransform != null)
                {
                    t = t.parentTransform;
                }
                return t.owner.sceneData;
            }
        }

        /// <summary>True for objects in a loaded scene that is not being built (they get messages).</summary>
        internal bool IsLive
        {
            get
            {
                SceneData s = RootScene;
                return !destroyed && s != null && !s.isAsset && !s.loading;
            }
        }

        /// <summary>
        /// True when the tag matches.
        /// </summary>
        public bool CompareTag(string _tag)
        {
            return tag == _tag;
        }

        /// <summary>
        /// Activates or deactivates the object: Awake / OnEnable or OnDisable on the objects whose activity changes.
        /// </summary>
        public void SetActive(bool _value)
        {
            if (active == _value)
            {
                return;
            }
            bool was = activeInHierarchy && IsLive;
            active = _value;
            Engine.ActivityChanged(this, was);
        }

        /// <summary>
        /// Adds a component of that type.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a component of that type (Awake and OnEnable at once when the object is live and active).
        /// </summary>
        public Component AddComponent(Type _type)
        {
            if (typeof(Transform).IsAssignableFrom(_type))
            {
                return ownTransform;
            }
            foreach (object attribute in _type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type needed = ((RequireComponent)attribute).m_Type0;
                if (needed != null && GetComponent(needed) == null)
                {
                    AddComponent(needed);
                }
            }
            Component c = (Component)Activator.CreateInstance(_type, true);
            c.owner = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        /// <summary>
        /// The first component of that type (or interface), or null.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default;
        }

        /// <summary>
        /// The first component of that type, or null.
        /// </summary>
        public Component GetComponent(Type _type)
        {
            foreach (Component c in components)
            {
                if (_type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Every component of that type on this object.
        /// </summary>
        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// The first component of that type on this object or its descendants (active ones unless includeInactive).
        /// </summary>
        public T GetComponentInChildren<T>(bool _includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(_includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        /// <summary>
        /// The first component of that type on this object or its descendants.
        /// </summary>
        public Component GetComponentInChildren(Type _type, bool _includeInactive = false)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(this, _type, _includeInactive, found);
            return found.Count > 0 ? found[0] : null;
        }

        /// <summary>
        /// Every component of that type on this object and its descendants, depth-first (active ones unless includeInactive).
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool _includeInactive = false)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(this, typeof(T), _includeInactive, found);
            T[] result = new T[found.Count];
            for (int i = 0; i < found.Count; i++)
            {
                result[i] = (T)(object)found[i];
            }
            return result;
        }

        private static void CollectInChildren(GameObject _go, Type _type, bool _includeInactive, List<Component> _found)
        {
            if (!_includeInactive && !_go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in _go.components)
            {
                if (_type.IsInstanceOfType(c) && !c.destroyed)
                {
                    _found.Add(c);
                }
            }
            foreach (Transform child in _go.ownTransform.children)
            {
                CollectInChildren(child.owner, _type, _includeInactive, _found);
            }
        }

        /// <summary>
        /// The first component of that type on this object or its parents.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t != null; t = t.parentTransform)
            {
                T found = t.owner.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// Every active live object with that tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string _tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.AllObjects)
            {
                if (go.activeInHierarchy && go.tag == _tag)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
