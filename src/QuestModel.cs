/*
 * Holds a list of QuestInfo that starts empty rather than null. The setter replaces the list
 * object itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestModel : ModelsBase
{
    private List<QuestInfo> m_QuestList = new List<QuestInfo>();

    #region Getter and Setter
    public List<QuestInfo> QuestList
    {
        get { return m_QuestList; }
        set { m_QuestList = value; }
    }
    #endregion
}
