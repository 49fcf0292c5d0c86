/*
 * Holds furniture objects in a public id-keyed dictionary. It offers a lookup that returns null
 * for unknown ids, a fresh list of all values on each call, and a Clear that empties the
 * dictionary.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

public class FurnitureControl : ControlsBase<FurnitureControl>
{
    public int m_FurnitureTag = 0;


    public Dictionary<int, Furniture> m_dictFurnitureObj = new Dictionary<int, Furniture>();

    public Furniture GetFurnitureObj(int furnitureId)
    {
        if (!m_dictFurnitureObj.ContainsKey(furnitureId))
        {
            return null;
        }
        return m_dictFurnitureObj[furnitureId];
    }

    public List<Furniture> GetAllFurnitureObj()
    {
        List<Furniture> list = new List<Furniture>();
        foreach (KeyValuePair<int, Furniture> kv in m_dictFurnitureObj)
        {
            list.Add(kv.Value);
        }
        return list;
    }
    /// <summary>
    /// m_FurnitureTag is left unchanged.
    /// </summary>
    public void Clear()
    {
        m_dictFurnitureObj.Clear();
    }
}
