/*
 * Holds settings and counters as plain properties: music and sound flags that start as true, a
 * rename count starting at 0, and two int-to-int dictionaries that start empty. Nothing here
 * checks or derives values.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingModels : ModelsBase
{
    private bool m_MusicState = true;

    private bool m_SoundState = true;

    private int m_ReNameCount = 0;

    /// <summary>
    /// The setters replace the dictionary objects themselves, so a reference read earlier keeps
    /// pointing at the old dictionary.
    /// </summary>
    private Dictionary<int, int> m_MaterialSchedule = new Dictionary<int, int>();

    private Dictionary<int, int> m_CreateSchedule = new Dictionary<int, int>();

    public bool MusicState
    {
        get
        {
            return m_MusicState;
        }
        set
        {
            m_MusicState = value;
        }
    }

    public bool SoundState
    {
        get
        {
            return m_SoundState;
        }
        set
        {
            m_SoundState = value;
        }
    }

    public int ReNameCount
    {
        get { return m_ReNameCount; }
        set { m_ReNameCount = value; }
    }

    public Dictionary<int, int> MaterialSchedule
    {
        get { return m_MaterialSchedule; }
        set { m_MaterialSchedule = value; }
    }

    public Dictionary<int, int> CreateSchedule
    {
        get { return m_CreateSchedule; }
        set { m_CreateSchedule = value; }
    }
}
