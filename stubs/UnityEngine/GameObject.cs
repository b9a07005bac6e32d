// Stands in for UnityEngine.GameObject: active state, components, scene lookup by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_IsRoot;
        private readonly Transform m_Transform;

        public GameObject(string name) : this(name, typeof(Transform), true)
        {
        }

        internal GameObject(string name, Type transformType, bool sceneRoot)
        {
            m_Name = name;
            m_Transform = (Transform)Activator.CreateInstance(transformType, true);
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (sceneRoot)
            {
                PlayerLoop.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_Active)
                {
                    return false;
                }
                var parent = m_Transform.m_Parent;
                return parent is null ? m_IsRoot : parent.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value)
            {
                return;
            }
            m_Active = value;
            // Only Awake is sent here; Unity also sends OnEnable and OnDisable when the active
            // state changes.
            if (value)
            {
                AwakeTree();
            }
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_Components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)AddComponentRaw(typeof(T));
            if (c is MonoBehaviour)
            {
                AwakeTree();
            }
            return c;
        }

        internal Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        internal Component AddComponentRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        internal void AwakeTree()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (var c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Awoken && activeInHierarchy)
                {
                    mb.m_Awoken = true;
                    PlayerLoop.Call(mb, "Awake");
                }
            }
            foreach (var child in m_Transform.m_Children.ToArray())
            {
                child.m_GameObject.AwakeTree();
            }
        }

        /// <summary>
        /// Names are compared whole; Unity also reads a name containing a slash as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in PlayerLoop.SceneObjects())
            {
                if (go.m_Name == name)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
