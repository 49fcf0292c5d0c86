using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// JsonUtility cannot write a Dictionary, so this holds one as a list of keys and a list of values.
/// </summary>
[Serializable]
public class Serialization<TKey, TValue> : ISerializationCallbackReceiver
{
    [SerializeField]
    List<TKey> keys;
    [SerializeField]
    List<TValue> values;

    Dictionary<TKey, TValue> target;

    public Serialization(Dictionary<TKey, TValue> target)
    {
        this.target = target;
    }

    public Dictionary<TKey, TValue> ToDictionary()
    {
        return target;
    }

    public void OnBeforeSerialize()
    {
        keys = new List<TKey>(target.Keys);
        values = new List<TValue>(target.Values);
    }

    public void OnAfterDeserialize()
    {
        target = new Dictionary<TKey, TValue>();
        if (keys == null || values == null)
            return;
        int count = Math.Min(keys.Count, values.Count);
        for (int i = 0; i < count; i++)
        {
            target.Add(keys[i], values[i]);
        }
    }
}
