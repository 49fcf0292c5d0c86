/*
 * Holds two flags, IsLoad and IsShow, as plain readable and writable state with no logic.
 */
using UnityEngine;

public class AdModels : ModelsBase
{
    private bool m_IsLoad;
    private bool m_IsShow;

    public bool IsLoad
    {
        get { return m_IsLoad; }
        set { m_IsLoad = value; }
    }

    public bool IsShow
    {
        get { return m_IsShow; }
        set { m_IsShow = value; }
    }
}
