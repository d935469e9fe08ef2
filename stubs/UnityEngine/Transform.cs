// Stand-in for UnityEngine.Transform (Unity engine core): the object tree (parent, ordered children) and plain position,
// rotation and scale state (world position = parent position + local position).
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// An object's place in the tree, with its position, rotation and scale.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        /// <summary>The parent, null for a root.</summary>
        internal Transform parentTransform;

        /// <summary>The children in sibling order.</summary>
        internal readonly List<Transform> children = new List<Transform>();

        private Vector3 localPositionValue;

        private Quaternion localRotationValue = Quaternion.identity;

        private Vector3 localScaleValue = new Vector3(1f, 1f, 1f);

        internal Transform()
        {
        }

        /// <summary>The parent (setting it keeps the world position).</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        /// <summary>The topmost parent.</summary>
        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null)
                {
                    t = t.parentTransform;
                }
                return t;
            }
        }

        /// <summary>Number of children.</summary>
        public int childCount => children.Count;

        /// <summary>Position relative to the parent.</summary>
        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        /// <summary>World position: parent position + local position.</summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPositionValue : parentTransform.position + localPositionValue; }
            set { localPositionValue = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Rotation relative to the parent.</summary>
        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        /// <summary>World rotation: parent rotation * local rotation.</summary>
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
            set { localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>Local rotation as Euler angles in degrees.</summary>
        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
            set { localRotationValue = Quaternion.Euler(value); }
        }

        /// <summary>World rotation as Euler angles in degrees.</summary>
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>Scale relative to the parent.</summary>
        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        /// <summary>World scale: the product of the scales up the tree.</summary>
        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null)
                {
                    return localScaleValue;
                }
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(p.x * localScaleValue.x, p.y * localScaleValue.y, p.z * localScaleValue.z);
            }
        }

        /// <summary>
        /// Moves this object under the parent (null: a root of its scene), keeping its world position.
        /// </summary>
        public void SetParent(Transform _parent)
        {
            SetParent(_parent, true);
        }

        /// <summary>
        /// Moves this object under the parent as its last child; worldPositionStays keeps the world position,
        /// otherwise the local values are kept.
        /// </summary>
        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            if (ReferenceEquals(_parent, parentTransform))
            {
                return;
            }
            bool wasActive = owner.activeInHierarchy && owner.IsLive;
            Reparent(_parent, _worldPositionStays);
            Engine.ActivityChanged(owner, wasActive);
        }

        /// <summary>
        /// Moves this object under the parent (null: a root of its scene) without any message.
        /// </summary>
        internal void Reparent(Transform _parent, bool _worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            SceneData oldScene = owner.RootScene;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                owner.sceneData.roots.Remove(owner);
                owner.sceneData = null;
            }
            parentTransform = _parent;
            if (_parent != null)
            {
                _parent.children.Add(this);
            }
            else
            {
                owner.sceneData = oldScene;
                oldScene.roots.Add(owner);
            }
            if (_worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        /// <summary>
        /// The child at that sibling index.
        /// </summary>
        public Transform GetChild(int _index)
        {
            return children[_index];
        }

        /// <summary>
        /// The child with that name, or a descendant by a path of names ("A/B"); null if none.
        /// </summary>
        public Transform Find(string _name)
        {
            Transform current = this;
            foreach (string part in _name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        /// <summary>
        /// This object's index among its siblings.
        /// </summary>
        public int GetSiblingIndex()
        {
            if (parentTransform != null)
            {
                return parentTransform.children.IndexOf(this);
            }
            return owner.sceneData.roots.IndexOf(owner);
        }

        /// <summary>
        /// Moves this object to that index among its siblings.
        /// </summary>
        public void SetSiblingIndex(int _index)
        {
            if (parentTransform != null)
            {
                Move(parentTransform.children, this, _index);
            }
            else
            {
                Move(owner.sceneData.roots, owner, _index);
            }
        }

        /// <summary>
        /// Moves this object first among its siblings.
        /// </summary>
        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        /// <summary>
        /// Moves this object last among its siblings.
        /// </summary>
        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        private static void Move<T>(List<T> _list, T _item, int _index)
        {
            _list.Remove(_item);
            if (_index < 0)
            {
                _index = 0;
            }
            if (_index > _list.Count)
            {
                _index = _list.Count;
            }
            _list.Insert(_index, _item);
        }

        /// <summary>
        /// The children, in sibling order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        /// <summary>
        /// Copies the local state of another transform (used by cloning).
        /// </summary>
        internal virtual void CopyLocalState(Transform _other)
        {
            localPositionValue = _other.localPositionValue;
            localRotationValue = _other.localRotationValue;
            localScaleValue = _other.localScaleValue;
        }
    }
}
