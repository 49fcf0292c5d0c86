// Stand-in for Unity's Component, Behaviour, MonoBehaviour (coroutines, InvokeRepeating),
// Transform and RectTransform (parenting, local and world position, scale, size).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;

        public Transform transform => m_GameObject?.transform;

        public override string name
        {
            get { return m_GameObject?.name; }
            set { if (m_GameObject != null) m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject != null ? m_GameObject.GetComponent<T>() : default(T);
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject?.GetComponent(type);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }

    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && m_GameObject != null && m_GameObject.activeInHierarchy)
                {
                    if (value) Runtime.Enable(mb);
                    else Runtime.Disable(mb);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Waiting;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal bool m_OnEnabled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            if (Runtime.Step(co))
                Runtime.Coroutines.Add(co);
            return co;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Runtime.Invokes.Add(new Runtime.Invoke { Owner = this, Method = methodName, Next = Time.time + time, Rate = repeatRate });
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
        [NonSerialized] internal Vector3 m_LocalPosition;
        [NonSerialized] internal Vector3 m_LocalScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public int childCount => m_Children.Count;

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent) return;
            for (Transform t = parent; t != null; t = t.m_Parent)
                if (t == this) return;
            Vector3 world = position;
            Vector3 worldScale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else Runtime.Roots.Remove(gameObject);
            m_Parent = parent;
            if (parent != null) parent.m_Children.Add(this);
            else if (!gameObject.m_IsAsset) Runtime.Roots.Add(gameObject);
            if (worldPositionStays)
            {
                Vector3 ps = parent != null ? parent.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
                position = world;
            }
            Runtime.ActiveChanged(gameObject, was);
        }

        static float Div(float a, float b)
        {
            return b == 0 ? a : a / b;
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        /// <summary>World position; rotation plays no part here.</summary>
        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition); }
            set
            {
                if (m_Parent == null) { m_LocalPosition = value; return; }
                Vector3 d = value - m_Parent.position, s = m_Parent.lossyScale;
                m_LocalPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }

        /// <summary>A child by name, or a descendant by path ("a/b"); inactive ones included.</summary>
        public Transform Find(string n)
        {
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in cur.m_Children)
                    if (child.gameObject.m_Name == part && !child.m_Destroyed) { next = child; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        public void SetAsLastSibling()
        {
            // A root object keeps its place here, unlike Unity, where SetAsLastSibling also moves
            // a root object to the end of the scene's top level.
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }
    }

    public sealed class RectTransform : Transform
    {
        [NonSerialized] public Vector2 sizeDelta;
    }
}
