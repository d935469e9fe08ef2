// Stand-in for Unity's Object.Instantiate: a deep clone of a game object hierarchy (or a ScriptableObject) through the
// serializer rules; references to objects inside the cloned hierarchy go to their clones, references outside are kept,
// non-serialized fields keep their constructor values. The clone is named "X(Clone)"; when it lands live and active its
// scripts get Awake and OnEnable at once and Start on the next frame.
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// Makes Instantiate's clones.
    /// </summary>
    internal static class Cloner
    {
        /// <summary>
        /// Clones the original; places a game object's clone under the parent (or as a root of the active scene).
        /// </summary>
        internal static Object Instantiate(Object _original, Transform _parent, bool _worldPositionStays, bool _hasPose, Vector3 _position, Quaternion _rotation)
        {
            if (ReferenceEquals(_original, null) || _original.destroyed)
            {
                throw new System.ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = _original as GameObject;
            if (source == null && _original is Component component)
            {
                source = component.owner;
            }
            if (source == null)
            {
                Object copy = (Object)SerialRules.CreateBlank(_original.GetType());
                map[_original] = copy;
                SerialRules.CopyFields(_original, copy, map, 0);
                copy.name = _original.name + "(Clone)";
                if (copy is ScriptableObject)
                {
                    Messages.Send(copy, "Awake");
                    Messages.Send(copy, "OnEnable");
                }
                return copy;
            }
            List<Component[]> pairs = new List<Component[]>();
            GameObject root = CloneTree(source, null, map, pairs);
            foreach (Component[] pair in pairs)
            {
                SerialRules.CopyFields(pair[0], pair[1], map, 0);
                if (pair[0] is Behaviour b)
                {
                    ((Behaviour)pair[1]).SetEnabledSilently(b.enabled);
                }
            }
            root.name = source.name + "(Clone)";
            Vector3 worldPosition = source.transform.position;
            Quaternion worldRotation = source.transform.rotation;
            if (_parent != null)
            {
                root.transform.Reparent(_parent, false);
            }
            else
            {
                Engine.MoveRoot(root, Engine.SceneForNewObjects());
            }
            if (_hasPose)
            {
                root.transform.position = _position;
                root.transform.rotation = _rotation;
            }
            else if (_worldPositionStays || _parent == null)
            {
                root.transform.position = worldPosition;
                root.transform.rotation = worldRotation;
            }
            Engine.ActivityChanged(root, false);
            return map[_original];
        }

        private static GameObject CloneTree(GameObject _source, Transform _parentClone, Dictionary<Object, Object> _map, List<Component[]> _pairs)
        {
            GameObject go = new GameObject(_source.name, Engine.AssetScene);
            go.tag = _source.tag;
            go.SetActive(_source.activeSelf);
            go.transform.CopyLocalState(_source.transform);
            _map[_source] = go;
            _map[_source.transform] = go.transform;
            foreach (Component c in _source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component clone = (Component)System.Activator.CreateInstance(c.GetType(), true);
                clone.owner = go;
                go.components.Add(clone);
                Engine.ComponentAdded(clone);
                _map[c] = clone;
                _pairs.Add(new[] { c, clone });
            }
            if (_parentClone != null)
            {
                go.transform.Reparent(_parentClone, false);
            }
            foreach (Transform child in _source.transform.children)
            {
                CloneTree(child.owner, go.transform, _map, _pairs);
            }
            return go;
        }
    }
}
