/*
 * Passes each load straight to Unity's Resources.Load with the same path and type, which gives
 * null when nothing is found at that path.
 */
using UnityEngine;

/// <summary>
/// 资源加载，Resources.Load 的封装
/// </summary>
public class ResourcesLoad
{
    public static Object Load(string path)
    {
        return Resources.Load(path);
    }

    public static Object Load(string path, System.Type type)
    {
        return Resources.Load(path, type);
    }

    public static T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
