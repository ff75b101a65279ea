// Stand-in for the Unity engine: Component, anything attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;

        public Transform transform => m_GameObject?.transform;

        internal override string GetName() => m_GameObject != null ? m_GameObject.name : string.Empty;

        internal override void SetName(string value)
        {
            if (m_GameObject != null)
                m_GameObject.name = value;
        }

        public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();

        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);

        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) =>
            (T) (object) transform.FindComponentInChildren(typeof(T), includeInactive);

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = transform.FindComponentsInChildren(typeof(T), includeInactive);
            var result = new T[found.Length];
            for (var i = 0; i < found.Length; i++)
                result[i] = (T) (object) found[i];
            return result;
        }

        public Component[] GetComponentsInChildren(Type type) => transform.FindComponentsInChildren(type, false);

        // Lifecycle hooks the object tree drives; only MonoBehaviour reacts to them.
        internal virtual void OnAdded()
        {
        }

        internal virtual void OnBecameActive()
        {
        }

        internal virtual void OnBecameInactive()
        {
        }

        internal virtual void TearDown()
        {
            m_Destroyed = true;
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
                return;
            if (this is Transform) {
                Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
                return;
            }
            if (m_GameObject != null && m_GameObject.activeInHierarchy && !m_GameObject.m_IsAsset)
                OnBecameInactive();
            TearDown();
            m_GameObject?.DetachComponent(this);
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                OnEnabledChanged(value);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;

        internal virtual void OnEnabledChanged(bool value)
        {
        }
    }
}
