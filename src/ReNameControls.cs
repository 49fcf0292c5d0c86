/*
 * Keeps a rename tag in a ReNameModels instance that Init creates once; setTag and getTag use that
 * instance, so calling them before Init throws NullReferenceException.
 */
using UnityEngine;

public class ReNameControls : ControlsBase<ReNameControls>
{
    ReNameModels m_ReNameModels;

    public delegate void RefreshNpcReName();

    public delegate void RefreshUserReName();

    public RefreshNpcReName RefreshNpcReNameView;


    public RefreshUserReName RefreshUserReNameView;

    bool m_IsFirst = false;

    public void Init()
    {
        if(!m_IsFirst)
        {
            m_ReNameModels = new ReNameModels();
            m_IsFirst = true;
        }
    }

    public void setTag(int num)
    {
        m_ReNameModels.Tag = num;
    }

    public int getTag()
    {
        return m_ReNameModels.Tag;
    }
}
