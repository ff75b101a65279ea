// Stand-in for the Unity engine: GameObject, a named node of the object tree holding components. A placeholder
// object (a prefab that isn't shipped) hands out a blank child for any path and adds a missing component on request.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every live object in the scene, in creation order (prefab assets are not in the scene).
        private static readonly List<GameObject> s_SceneObjects = new List<GameObject>();

        internal readonly List<Component> m_Components = new List<Component>();
        private string m_Name;
        private bool m_ActiveSelf = true;
        private Transform m_Transform;

        // A prefab asset (not in the scene): its behaviours get no messages.
        internal bool m_IsAsset;

        // A blank stand-in for a prefab that isn't shipped.
        internal bool m_IsPlaceholder;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool isAsset)
        {
            m_Name = name;
            m_IsAsset = isAsset;
            m_Transform = new Transform();
            AttachComponent(m_Transform);
            if (!isAsset)
                s_SceneObjects.Add(this);
        }

        internal override string GetName() => m_Name ?? string.Empty;

        internal override void SetName(string value) => m_Name = value;

        public Transform transform => m_Transform;

        public GameObject gameObject => this;

        /// <summary>
        /// Any int is accepted here; Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf)
                        return false;
                return true;
            }
        }

        /// <summary>
        /// Any string is compared as given; Unity throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        internal static List<GameObject> SceneObjects() => s_SceneObjects.ToList();

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            var wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            if (wasActive != activeInHierarchy)
                PropagateActivation(value);
        }

        // The hierarchy under this object changed its activeInHierarchy to `active`.
        internal void PropagateActivation(bool active)
        {
            if (m_IsAsset || m_Destroyed)
                return;
            foreach (var component in m_Components.ToArray()) {
                if (component.m_Destroyed || component.gameObject != this)
                    continue;
                if (active)
                    component.OnBecameActive();
                else
                    component.OnBecameInactive();
            }
            foreach (var child in m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf)
                    child.m_GameObject.PropagateActivation(active);
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            var absolute = name.StartsWith("/", StringComparison.Ordinal);
            var path = name.TrimStart('/');
            var slash = path.IndexOf('/');
            var first = slash < 0 ? path : path.Substring(0, slash);
            var rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (var go in s_SceneObjects.ToArray()) {
                if (go.m_Destroyed || go.m_Name != first || !go.activeInHierarchy)
                    continue;
                if (absolute && go.m_Transform.m_Parent != null)
                    continue;
                if (rest == null)
                    return go;
                var found = go.m_Transform.FindExisting(rest);
                if (found != null && found.gameObject.activeInHierarchy)
                    return found.gameObject;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract ||
                componentType.IsInterface) {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (componentType == typeof(Transform))
                return m_Transform;
            // Only the first required type is added here, while Unity's RequireComponent can name
            // up to three.
            foreach (var required in componentType.GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>())
                if (required.m_Type0 != null && GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            var component = (Component) Activator.CreateInstance(componentType, true);
            AttachComponent(component);
            component.OnAdded();
            return component;
        }

        internal void AttachComponent(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
        }

        internal void DetachComponent(Component component) => m_Components.Remove(component);

        // A placeholder adds a component that is asked for and missing, when it can be made.
        internal Component GetOrAddOnPlaceholder(Type type)
        {
            var found = FindComponent(type);
            if (found == null && m_IsPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract &&
                !type.IsInterface && !type.ContainsGenericParameters)
            {
                found = AddComponent(type);
                // A prefab's "Main Camera" carries Unity's MainCamera tag, which Camera.main looks for.
                if (found is Camera && m_Name == "Main Camera")
                    tag = "MainCamera";
            }
            return found;
        }

        internal Component FindComponent(Type type)
        {
            foreach (var c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    return c;
            return null;
        }

        public T GetComponent<T>() => (T) (object) GetOrAddOnPlaceholder(typeof(T));

        public Component GetComponent(Type type) => GetOrAddOnPlaceholder(type);

        public T[] GetComponents<T>() => m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray();

        public T[] GetComponentsInChildren<T>() => m_Transform.GetComponentsInChildren<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_Transform.GetComponentsInChildren<T>(includeInactive);

        internal override void DestroyNow()
        {
            if (m_Destroyed)
                return;
            var wasActive = activeInHierarchy;
            // Children go first, then this object's own components.
            foreach (var child in m_Transform.m_Children.ToArray())
                child.m_GameObject.DestroyNow();
            if (wasActive && !m_IsAsset)
                foreach (var c in m_Components.ToArray())
                    if (!c.m_Destroyed)
                        c.OnBecameInactive();
            foreach (var c in m_Components.ToArray())
                c.TearDown();
            m_Transform.DetachFromParent();
            m_Components.Clear();
            m_Destroyed = true;
            s_SceneObjects.Remove(this);
        }

        internal void RegisterInScene()
        {
            m_IsAsset = false;
            if (!s_SceneObjects.Contains(this))
                s_SceneObjects.Add(this);
        }
    }
}
