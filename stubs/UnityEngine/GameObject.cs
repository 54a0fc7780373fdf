// Stand-in for Unity's GameObject: a node of the scene with its components, active flags and path lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool IsAsset;
        internal bool Placeholder;
        bool _active = true;

        public int layer { get; set; }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineLoop.Roots.Add(this);
        }

        public bool activeSelf
        {
            get { return _active; }
        }

        public bool activeInHierarchy
        {
            get { return _active && !IsAsset && !Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            _active = value;
            if (activeInHierarchy)
            {
                AwakeTree();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (activeInHierarchy)
            {
                component.RunAwake();
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in Components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return PlaceholderComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            if (found.Length > 0)
            {
                return found[0];
            }
            return (T)(object)PlaceholderComponent(typeof(T));
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component component in Components)
            {
                if (component is T)
                {
                    found.Add((T)(object)component);
                }
            }
            foreach (Transform child in transform.Children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        Component PlaceholderComponent(Type type)
        {
            if (!Placeholder || type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type))
            {
                return null;
            }
            return AddComponent(type);
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2, StringSplitOptions.RemoveEmptyEntries);
            foreach (GameObject root in EngineLoop.Roots)
            {
                if (root.name == parts[0] && root.activeInHierarchy)
                {
                    Transform found = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                    return found == null ? null : found.gameObject;
                }
            }
            return null;
        }

        internal void AwakeTree()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component component in Components.ToArray())
            {
                component.RunAwake();
            }
            foreach (Transform child in transform.Children.ToArray())
            {
                child.gameObject.AwakeTree();
            }
        }

        internal GameObject CloneTree(Transform parent)
        {
            GameObject clone = new GameObject(name);
            clone._active = _active;
            clone.layer = layer;
            clone.Placeholder = Placeholder;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.parent = parent;
            for (int i = 1; i < Components.Count; i++)
            {
                clone.Attach(Components[i].CloneComponent());
            }
            foreach (Transform child in transform.Children)
            {
                child.gameObject.CloneTree(clone.transform);
            }
            return clone;
        }

        internal override void DestroyNow()
        {
            transform.parent = null;
            EngineLoop.Roots.Remove(this);
            DestroyTree();
        }

        void DestroyTree()
        {
            Destroyed = true;
            foreach (Component component in Components.ToArray())
            {
                component.DestroyNow();
            }
            foreach (Transform child in transform.Children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
        }
    }
}
