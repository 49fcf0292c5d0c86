// Stand-in for Unity's assets and the components that show or hear them: Resources.Load (layouts
// for *.prefab, TextAsset for any other file, a blank placeholder for art that has no file),
// TextAsset, Sprite, Texture2D, AudioClip, AudioSource (prints what plays), Renderer, BoxCollider,
// and the asset types the scripts only name (Material, Gradient, AnimationCurve, AssetBundle).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>No art ships with the game: a sprite with no file is blank and has no native size.</summary>
    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class AudioClip : Object { }

    public class Material : Object { }

    public class AssetBundle : Object { }

    [Serializable]
    public class Gradient { }

    [Serializable]
    public class AnimationCurve { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Host.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "[audio] {0} volume {1:0.###}", clip?.name, volume * volumeScale));
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public abstract class Collider : Component
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>World-space box: the local box moved and scaled with the transform.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(s, center), Vector3.Scale(s, size));
            }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (s_Cache.TryGetValue((path, systemTypeInstance), out Object cached)) return cached;
            Object result = Find(path, systemTypeInstance);
            if (result != null) s_Cache[(path, systemTypeInstance)] = result;
            return result;
        }

        static Object Find(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if ((type == typeof(Object) || type == typeof(GameObject)) && File.Exists(file + ".prefab"))
                return Layouts.Build(path);
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string dir = Path.GetDirectoryName(file);
                if (!Directory.Exists(dir)) return null;
                foreach (string f in Directory.GetFiles(dir, Path.GetFileName(file) + ".*"))
                    if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(file) && !f.EndsWith(".prefab"))
                        return new TextAsset { name = Path.GetFileName(file), text = File.ReadAllText(f) };
                return null;
            }
            if (type == typeof(Sprite)) return new Sprite { name = path };
            if (type == typeof(Texture2D)) return new Texture2D { name = path };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            return null;
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }
    }
}
