// Stand-in for Unity's GameObject: activation, components, GetComponentsInChildren (the object
// itself and active descendants) and GameObject.Find (active objects only, by name or path).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal string m_Name;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_DontDestroy;
        internal readonly List<Component> m_Components = new List<Component>();
        readonly RectTransform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false, null) { }

        internal GameObject(string name, bool asAsset, Transform parent)
        {
            m_Name = name;
            m_IsAsset = asAsset;
            // Every object, UI or not, gets a RectTransform here, while in Unity a new GameObject
            // gets a plain Transform.
            m_Transform = new RectTransform();
            Attach(m_Transform);
            if (parent != null)
            {
                m_Transform.m_Parent = parent;
                parent.m_Children.Add(m_Transform);
            }
            else if (!asAsset)
                Runtime.Roots.Add(this);
        }

        public override string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public Transform transform => m_Transform;

        public GameObject gameObject => this;

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.gameObject.m_ActiveSelf) return false;
                return !m_IsAsset;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Runtime.ActiveChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!m_IsAsset && c is MonoBehaviour mb)
                Runtime.Behaviours.Add(mb);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour mb)
                Runtime.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T t && !c.m_Destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        /// <summary>The object's own components and those of its active descendants.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list, true);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool self)
        {
            if (!self && !go.m_ActiveSelf) return;
            foreach (Component c in go.m_Components)
                if (c is T t && !c.m_Destroyed) list.Add(t);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                Collect(child.gameObject, list, false);
        }

        /// <summary>The first active object with this name, or with this path ("a/b", "/root/a").</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject root in Runtime.Roots.ToArray())
            {
                GameObject found = FindIn(root, parts, fromRoot);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindIn(GameObject go, string[] parts, bool rootOnly)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed) return null;
            if (go.m_Name == parts[0])
            {
                GameObject cur = go;
                for (int i = 1; i < parts.Length && cur != null; i++)
                    cur = ActiveChild(cur, parts[i]);
                if (cur != null) return cur;
            }
            if (rootOnly) return null;
            foreach (Transform child in go.m_Transform.m_Children)
            {
                GameObject found = FindIn(child.gameObject, parts, false);
                if (found != null) return found;
            }
            return null;
        }

        internal static GameObject ActiveChild(GameObject go, string name, int index = 0)
        {
            foreach (Transform child in go.m_Transform.m_Children)
                if (child.gameObject.m_ActiveSelf && !child.m_Destroyed && child.gameObject.m_Name == name && index-- == 0)
                    return child.gameObject;
            return null;
        }
    }
}
