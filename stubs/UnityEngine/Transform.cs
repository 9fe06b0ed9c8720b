// Stand-in for the engine's transform hierarchy: local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            _parent?.children.Remove(this);
            _parent = value;
            value?.children.Add(this);
            if (!worldPositionStays) return;
            position = p;
            rotation = r;
            Vector3 ps = value ? value.lossyScale : Vector3.one;
            localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
        }

        internal void MoveTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localRotation = localRotation;
            other.localScale = localScale;
            other._parent = _parent;
            if (_parent) _parent.children[_parent.children.IndexOf(this)] = other;
            foreach (Transform child in children) { child._parent = other; other.children.Add(child); }
            children.Clear();
        }

        public Transform root => _parent ? _parent.root : this;

        public Vector3 position
        {
            get => _parent ? _parent.TransformPoint(localPosition) : localPosition;
            set => localPosition = _parent ? _parent.InverseTransformPoint(value) : value;
        }

        public Quaternion rotation
        {
            get => _parent ? _parent.rotation * localRotation : localRotation;
            set => localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value;
        }

        internal Vector3 lossyScale => _parent ? Vector3.Scale(_parent.lossyScale, localScale) : localScale;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 up => rotation * Vector3.up;

        internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    /// <summary>The anchored position is the local position of a UI element.</summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// In this stub the anchored position is simply the local position, whereas Unity measures
        /// it from the anchor reference point, so the two agree there only when the anchors and
        /// pivot coincide with the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector3 anchoredPosition3D
        {
            get => localPosition;
            set => localPosition = value;
        }
    }
}
