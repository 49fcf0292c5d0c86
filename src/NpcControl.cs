/*
 * Holds the NPCs created at runtime, keyed by id, plus the next id to hand out;
 * ItemControls.getItems registers each new NPC here and advances m_NpcTag.
 */
using UnityEngine;
using System.Collections.Generic;
public class NpcControl:ControlsBase<NpcControl>
{
    public Dictionary<int, Npc> m_dictNpcObj = new Dictionary<int, Npc>();
    public int m_NpcTag = 1000001;
    public int m_SelectNpcId = 1000001;
    public Npc GetNpcObj(int npcId)
    {
        if (!m_dictNpcObj.ContainsKey(npcId))
        {
            return null;
        }

        return m_dictNpcObj[npcId];
    }

    public List<Npc> GetAllNpcObj()
    {
        // A new list on each call, so callers can change it without touching the dictionary.
        List<Npc> ret = new List<Npc>();
        foreach (KeyValuePair<int, Npc> kvp in m_dictNpcObj)
        {
            ret.Add(kvp.Value);
        }

        return ret;
    } 

    public void Clear()
    {
        m_dictNpcObj.Clear();
    }
}
