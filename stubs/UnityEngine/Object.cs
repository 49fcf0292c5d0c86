// Stand-in for Unity's UnityEngine.Object: names, Instantiate (with references inside the copied
// tree pointed at the copies), Destroy deferred to the end of the frame, DontDestroyOnLoad,
// FindObjectOfType, and `== null` true once an object is destroyed.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        internal bool m_PendingDestroy;

        public virtual string name { get; set; }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // This stub returns only the name. Unity's ToString adds the type in parentheses, as
            // in "Player (UnityEngine.GameObject)".
            return name;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go)
                return Cloner.Instantiate(go);
            if (original is Component c)
            {
                var map = new Dictionary<Object, Object>();
                Cloner.Instantiate(c.gameObject, map);
                return map[c];
            }
            // Unity can also instantiate other objects, such as a ScriptableObject. Here anything
            // that is not a GameObject or a component throws.
            throw new ArgumentException("Only GameObjects and components can be instantiated here.");
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
            // This stub ignores the rotation argument, and it sets the position only after Awake
            // and OnEnable have already run inside Instantiate. Unity sets both position and
            // rotation, and Awake already sees them.
            go.transform.position = position;
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.m_PendingDestroy) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
                return;
            }
            obj.m_PendingDestroy = true;
            Runtime.PendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject root in Runtime.Roots.ToArray())
                foreach (Component c in root.GetComponentsInChildren<Component>())
                    if (type.IsInstanceOfType(c))
                        return c;
            return null;
        }
    }

    /// <summary>Copies GameObject trees the way Instantiate and the scene loader do.</summary>
    internal static class Cloner
    {
        internal static GameObject Instantiate(GameObject original, Dictionary<Object, Object> map = null)
        {
            map ??= new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map, false);
            copy.m_Name = original.name + "(Clone)";
            Runtime.Activate(copy);
            return copy;
        }

        /// <summary>Builds the copy of a tree: objects, components and serialized fields, with no
        /// life-cycle calls yet.</summary>
        internal static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map, bool asAsset)
        {
            var created = new List<(Component from, Component to)>();
            GameObject root = CopyObjects(original, parent, map, asAsset, created);
            foreach (var (from, to) in created)
                CopyFields(from, to, map);
            return root;
        }

        static GameObject CopyObjects(GameObject original, Transform parent, Dictionary<Object, Object> map, bool asAsset,
            List<(Component, Component)> created)
        {
            GameObject go = new GameObject(original.name, asAsset, parent);
            go.m_ActiveSelf = original.m_ActiveSelf;
            map[original] = go;
            Transform src = original.transform, dst = go.transform;
            map[src] = dst;
            // Only local position, scale and size are copied, so a copy does not take the source's
            // rotation. Unity copies the whole transform.
            dst.m_LocalPosition = src.m_LocalPosition;
            dst.m_LocalScale = src.m_LocalScale;
            ((RectTransform)dst).sizeDelta = ((RectTransform)src).sizeDelta;
            foreach (Component c in original.m_Components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                created.Add((c, copy));
            }
            foreach (Transform child in src.m_Children)
                CopyObjects(child.gameObject, dst, map, asAsset, created);
            return go;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized.Fields(from.GetType()))
            {
                if (!Serialized.IsCopied(f.FieldType)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
            }
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            // A null array, list or [Serializable] class field stays null in the copy. Unity's
            // serializer gives such a field an empty array, an empty list or a new instance
            // instead.
            if (value == null) return null;
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Events.UnityEventBase ev)
                return ev.CopyPersistent(map);
            if (type.IsArray)
            {
                var src = (Array)value;
                Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                    dst.SetValue(CopyValue(src.GetValue(i), type.GetElementType(), map), i);
                return dst;
            }
            if (Serialized.IsList(type))
            {
                var src = (System.Collections.IList)value;
                var dst = (System.Collections.IList)Activator.CreateInstance(type);
                Type element = type.GetGenericArguments()[0];
                foreach (object item in src)
                    dst.Add(CopyValue(item, element, map));
                return dst;
            }
            if (type.IsClass && type != typeof(string))
            {
                object dst = Serialized.Create(type);
                CopyFields(value, dst, map);
                return dst;
            }
            return value;
        }
    }

    /// <summary>Unity's serialization rules for fields, shared by Instantiate and JsonUtility.</summary>
    internal static class Serialized
    {
        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>Public or [SerializeField] instance fields, base class first; not static,
        /// readonly, const or [NonSerialized].</summary>
        internal static List<FieldInfo> Fields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out var list)) return list;
                list = new List<FieldInfo>();
                var chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    chain.Insert(0, t);
                foreach (Type t in chain)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        list.Add(f);
                    }
                s_Fields[type] = list;
                return list;
            }
        }

        internal static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>Whether Unity's serializer keeps a field of this type (references to objects
        /// and events included).</summary>
        internal static bool IsCopied(Type type)
        {
            if (typeof(Object).IsAssignableFrom(type) || typeof(Events.UnityEventBase).IsAssignableFrom(type)) return true;
            return IsData(type);
        }

        /// <summary>Plain data Unity serializes: primitives, strings, enums, [Serializable] types,
        /// and one-dimensional arrays and lists of those.</summary>
        internal static bool IsData(Type type)
        {
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum) return true;
            if (type.IsArray)
                return type.GetArrayRank() == 1 && IsElement(type.GetElementType());
            if (IsList(type))
                return IsElement(type.GetGenericArguments()[0]);
            if (type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type)) return false;
            if (type.IsGenericType && type.Namespace == "System.Collections.Generic") return false;
            return (type.Attributes & TypeAttributes.Serializable) != 0 && type.Namespace != "System";
        }

        static bool IsElement(Type type)
        {
            return !type.IsArray && !IsList(type) && (IsData(type) || typeof(Object).IsAssignableFrom(type));
        }

        internal static object Create(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
