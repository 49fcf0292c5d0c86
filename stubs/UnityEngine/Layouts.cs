// Stand-in for Unity's prefabs and scenes. No Unity scene or prefab file is here: a layout
// (Resources/**/*.prefab, JSON) lists GameObjects with name, active, pos, size, components (type
// plus field values), children, or prefab to nest another layout. A scene is the layout
// Scenes/<name>.prefab; its children become the scene's roots. SceneManager.LoadScene destroys the
// roots not kept by DontDestroyOnLoad and instantiates the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Layouts
    {
        static Dictionary<string, Type> s_Types;

        /// <summary>Builds the asset tree of a layout: no life cycle runs on it.</summary>
        internal static GameObject Build(string path)
        {
            string file = Path.Combine(Resources.Root, path + ".prefab");
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            var fields = new List<(GameObject owner, JsonElement node)>();
            GameObject root = BuildNode(doc.RootElement, null, Path.GetFileName(path), fields);
            foreach (var (owner, node) in fields)
                SetFields(owner, node, root, path);
            return root;
        }

        static GameObject BuildNode(JsonElement node, Transform parent, string defaultName, List<(GameObject, JsonElement)> fields)
        {
            GameObject go;
            if (node.TryGetProperty("prefab", out JsonElement nested))
            {
                GameObject asset = Resources.Load<GameObject>(nested.GetString());
                if (asset == null) throw new FileNotFoundException("No layout " + nested.GetString());
                go = Cloner.CopyTree(asset, parent, new Dictionary<Object, Object>(), true);
            }
            else
                go = new GameObject(defaultName, true, parent);
            if (node.TryGetProperty("name", out JsonElement name)) go.name = name.GetString();
            if (node.TryGetProperty("active", out JsonElement active)) go.m_ActiveSelf = active.GetBoolean();
            if (node.TryGetProperty("pos", out JsonElement pos)) go.transform.localPosition = Vector(pos);
            if (node.TryGetProperty("size", out JsonElement size)) ((RectTransform)go.transform).sizeDelta = Vector(size);
            if (node.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement c in components.EnumerateArray())
                {
                    Type type = FindType(c.GetProperty("type").GetString());
                    if (type == typeof(RectTransform) || type == typeof(Transform)) continue;
                    Component existing = go.GetComponent(type);
                    if (existing == null || existing.GetType() != type)
                        go.Attach((Component)Activator.CreateInstance(type, true));
                    fields.Add((go, c));
                }
            if (node.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray())
                    BuildNode(child, go.transform, "GameObject", fields);
            return go;
        }

        static void SetFields(GameObject owner, JsonElement node, GameObject root, string layout)
        {
            Type type = FindType(node.GetProperty("type").GetString());
            Component target = owner.m_Components.Last(c => c.GetType() == type);
            foreach (JsonProperty p in node.EnumerateObject())
            {
                if (p.Name == "type") continue;
                FieldInfo f = Serialized.Fields(type).FirstOrDefault(x => x.Name == p.Name);
                if (f == null) throw new MissingFieldException(layout + ": " + type.Name + " has no serialized field " + p.Name);
                f.SetValue(target, Value(p.Value, f.FieldType, f.GetValue(target), root, layout));
            }
        }

        static object Value(JsonElement v, Type type, object current, GameObject root, string layout)
        {
            if (typeof(UnityEventBase).IsAssignableFrom(type))
            {
                var ev = (UnityEventBase)(current ?? Activator.CreateInstance(type, true));
                foreach (JsonElement call in v.EnumerateArray())
                {
                    GameObject go = Resolve(root, call.TryGetProperty("target", out JsonElement t) ? t.GetString() : "", layout);
                    Object target = go;
                    if (call.TryGetProperty("type", out JsonElement ct) && ct.ValueKind == JsonValueKind.String)
                        target = go.GetComponent(FindType(ct.GetString())) ?? throw new MissingComponentException(layout + ": no " + ct.GetString() + " on " + go.name);
                    object arg = null;
                    if (call.TryGetProperty("arg", out JsonElement a))
                        arg = a.ValueKind == JsonValueKind.String ? a.GetString() : a.ValueKind == JsonValueKind.Number ? a.GetDouble() : (object)a.GetBoolean();
                    ev.m_PersistentCalls.Add(new PersistentCall { Target = target, Method = call.GetProperty("method").GetString(), Argument = arg });
                }
                return ev;
            }
            if (type == typeof(GameObject)) return Resolve(root, v.GetString(), layout);
            if (typeof(Component).IsAssignableFrom(type))
                return Resolve(root, v.GetString(), layout).GetComponent(type) ?? throw new MissingComponentException(layout + ": no " + type.Name + " at '" + v.GetString() + "'");
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(v.GetString(), type);
            if (type.IsArray || Serialized.IsList(type))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = v.EnumerateArray().Select(e => Value(e, element, null, root, layout)).ToList();
                if (!type.IsArray)
                {
                    var list = (System.Collections.IList)Activator.CreateInstance(type);
                    items.ForEach(i => list.Add(i));
                    return list;
                }
                Array arr = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (type == typeof(Vector2)) return (Vector2)Vector(v);
            if (type == typeof(Vector3)) return Vector(v);
            if (type == typeof(Color))
            {
                float[] c = v.EnumerateArray().Select(e => e.GetSingle()).ToArray();
                return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1f);
            }
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            return Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
        }

        static Vector3 Vector(JsonElement v)
        {
            float[] c = v.EnumerateArray().Select(e => e.GetSingle()).ToArray();
            return new Vector3(c[0], c[1], c.Length > 2 ? c[2] : 0f);
        }

        static GameObject Resolve(GameObject root, string path, string layout)
        {
            if (string.IsNullOrEmpty(path)) return root;
            return root.transform.Find(path)?.gameObject ?? throw new ArgumentException(layout + ": no object at '" + path + "'");
        }

        static Type FindType(string name)
        {
            if (s_Types == null)
            {
                // The player loads the game's scripts, Assembly-CSharp, as Unity does.
                try { Assembly.Load("Assembly-CSharp"); }
                catch (FileNotFoundException) { }
                s_Types = new Dictionary<string, Type>();
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = asm.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (Type t in types)
                        if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                        {
                            s_Types[t.FullName] = t;
                            s_Types.TryAdd(t.Name, t);
                        }
                }
            }
            return s_Types.TryGetValue(name, out Type type) ? type : throw new TypeLoadException("No component type " + name);
        }
    }

    public class MissingComponentException : Exception
    {
        public MissingComponentException(string message) : base(message) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static string s_Pending;
        static AsyncOperation s_Operation;

        public static void LoadScene(string sceneName)
        {
            // The switch runs here, before this call returns, and destroys the old roots at once.
            // Unity finishes a LoadScene only in the next frame, so in Unity the code right after
            // the call still sees the old scene.
            Switch(sceneName);
        }

        /// <summary>Loads over the next frames: progress 0.9 on the first, done on the second.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            s_Pending = sceneName;
            s_Operation = new AsyncOperation();
            return s_Operation;
        }

        internal static void Advance()
        {
            if (s_Operation == null) return;
            if (s_Operation.progress < 0.9f)
            {
                s_Operation.progress = 0.9f;
                return;
            }
            AsyncOperation op = s_Operation;
            s_Operation = null;
            Switch(s_Pending);
            op.progress = 1f;
            op.isDone = true;
        }

        internal static void Reset()
        {
            s_Pending = null;
            s_Operation = null;
        }

        static void Switch(string sceneName)
        {
            GameObject scene = Resources.Load<GameObject>("Scenes/" + sceneName);
            if (scene == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject root in Runtime.Roots.ToArray())
                if (!root.m_DontDestroy) Runtime.DestroyNow(root);
            GameObject copy = Cloner.CopyTree(scene, null, new Dictionary<Object, Object>(), false);
            var roots = new List<Transform>(copy.transform.m_Children);
            foreach (Transform t in roots)
                t.SetParent(null, false);
            Runtime.DestroyNow(copy);
            foreach (Transform t in roots)
                Runtime.Activate(t.gameObject);
        }
    }
}
