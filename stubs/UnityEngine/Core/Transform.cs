// Stand-in for the Unity engine: Transform, position, rotation and scale of an object and its place in the tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition = Vector3.zero;
        private Quaternion m_LocalRotation = Quaternion.identity;
        private Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public int childCount => m_Children.Count;

        /// <summary>
        /// A bad index throws the list's ArgumentOutOfRangeException; Unity throws UnityException
        /// "Transform child out of bounds".
        /// </summary>
        public Transform GetChild(int index) => m_Children[index];

        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == m_Parent)
                return;
            for (var t = newParent; t != null; t = t.m_Parent)
                if (t == this) {
                    Debug.LogError("Cannot make a transform a child of itself or of its own descendant.");
                    return;
                }
            var wasActive = m_GameObject.activeInHierarchy;
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            m_Parent?.m_Children.Remove(this);
            m_Parent = newParent;
            newParent?.m_Children.Add(this);
            if (worldPositionStays) {
                position = worldPosition;
                rotation = worldRotation;
                var parentScale = m_Parent != null ? m_Parent.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y),
                    Divide(worldScale.z, parentScale.z));
            }
            if (wasActive != m_GameObject.activeInHierarchy)
                m_GameObject.PropagateActivation(!wasActive);
        }

        internal void DetachFromParent()
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = null;
        }

        // Finds the descendant at the slash-separated path (a null or empty path is this transform). A placeholder makes
        // blank children for missing names.
        public Transform Find(string n)
        {
            if (n == null)
                return this;
            var current = this;
            foreach (var part in n.Split('/')) {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (var child in current.m_Children)
                    if (child.m_GameObject.name == part) {
                        next = child;
                        break;
                    }
                if (next == null) {
                    if (!current.m_GameObject.m_IsPlaceholder)
                        return null;
                    next = current.CreatePlaceholderChild(part);
                }
                current = next;
            }
            return current;
        }

        // Path lookup without placeholder children.
        internal Transform FindExisting(string n)
        {
            var current = this;
            foreach (var part in n.Split('/')) {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (var child in current.m_Children)
                    if (child.m_GameObject.name == part) {
                        next = child;
                        break;
                    }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        internal Transform CreatePlaceholderChild(string childName)
        {
            var go = new GameObject(childName, m_GameObject.m_IsAsset) {m_IsPlaceholder = true, layer = m_GameObject.layer};
            // The engine's own convention: the object named "Main Camera" carries the "MainCamera" tag (Camera.main).
            if (childName == "Main Camera")
                go.tag = "MainCamera";
            go.transform.m_Parent = this;
            m_Children.Add(go.transform);
            return go.transform;
        }

        internal Component FindComponentInChildren(Type type, bool includeInactive)
        {
            var found = FindInChildren(type, includeInactive);
            if (found == null && m_GameObject.m_IsPlaceholder)
                found = m_GameObject.GetOrAddOnPlaceholder(type);
            return found;
        }

        private Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !m_GameObject.activeInHierarchy)
                return null;
            var own = m_GameObject.FindComponent(type);
            if (own != null)
                return own;
            foreach (var child in m_Children) {
                var c = child.FindInChildren(type, includeInactive);
                if (c != null)
                    return c;
            }
            return null;
        }

        internal Component[] FindComponentsInChildren(Type type, bool includeInactive)
        {
            var result = new List<Component>();
            CollectInChildren(type, includeInactive, result);
            // A placeholder standing for a particle effect holds its particle system (asked for as a list).
            if (result.Count == 0 && type == typeof(ParticleSystem) && m_GameObject.m_IsPlaceholder)
                result.Add(m_GameObject.GetOrAddOnPlaceholder(type));
            return result.ToArray();
        }

        private void CollectInChildren(Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !m_GameObject.activeInHierarchy)
                return;
            foreach (var c in m_GameObject.m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    result.Add(c);
            foreach (var child in m_Children)
                child.CollectInChildren(type, includeInactive, result);
        }

        public Vector3 localPosition
        {
            get => m_LocalPosition;
            // NaN or infinite values are stored as given; Unity rejects them with an error.
            set => m_LocalPosition = value;
        }

        public Quaternion localRotation
        {
            get => m_LocalRotation;
            set => m_LocalRotation = value;
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        public Vector3 position
        {
            get => m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition;
            set => m_LocalPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value;
        }

        public Quaternion rotation
        {
            get => m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation;
            set => m_LocalRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value;
        }

        public Vector3 lossyScale =>
            m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale;

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        /// <summary>
        /// Scales multiply per axis and rotations compose separately. This matches Unity's matrix
        /// chain only for uniform scales or unrotated children. A rotated child under a parent with
        /// non-uniform scale ends up elsewhere than in Unity.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(Divide(local.x, s.x), Divide(local.y, s.y), Divide(local.z, s.z));
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            var dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f)
                rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        private static float Divide(float a, float b) => b == 0f ? 0f : a / b;
    }

    public enum Space
    {
        World,
        Self
    }
}
