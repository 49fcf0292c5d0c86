/*
 * Keeps quest state in two places: a dictionary of QuestItem objects keyed by quest id, and a
 * QuestModel whose QuestList holds QuestInfo records. Init must run before the list methods,
 * because it creates the model that getQuestInfoList, setQuestInfoList, AddQuest and Clear all
 * use; later calls to Init do nothing. setQuestInfoList also derives m_QuestTag from the last
 * quest's id. RefreshQuestProgressView invokes whatever callback a view has stored in
 * RefreshQuestView.
 */
using System.Collections.Generic;
using Engine;
using Util;

/// <summary>
/// 任务列表
/// </summary>

public class QuestControl : ControlsBase<QuestControl>
{
    private QuestModel m_QuestInfo;

    public delegate void RefreshQuest();
    /// <summary>
    /// 刷新方法
    /// </summary>
    public RefreshQuest RefreshQuestView;

    private bool m_IsInit;

    /// <summary>
    /// 设置任务完成列表
    /// </summary>
    public Dictionary<int, QuestItem> m_dictQuestObj = new Dictionary<int, QuestItem>();

    /// <summary>
    /// 用于取制造物刷新唯一Id，避免重复
    /// </summary>
    public int m_QuestTag; 

    public QuestControl()
    {
        
    }

    /// <summary>
    /// Inserts or overwrites, so a repeated questId replaces the earlier item instead of throwing.
    /// </summary>
    public void AddQuestObj(int questId, QuestItem quest)
    {
        if (!m_dictQuestObj.ContainsKey(questId))
        {
            m_dictQuestObj.Add(questId, quest);
        }
        else
        {
            m_dictQuestObj[questId] = quest;
        }
    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing KeyNotFoundException.
    /// </summary>
    public QuestItem GetQuestObj(int questId)
    {
        if (!m_dictQuestObj.ContainsKey(questId))
        {
            return null;
        }

        return m_dictQuestObj[questId];
    }

    public List<QuestItem> GetAllQuestObj()
    {
        List<QuestItem> list = new List<QuestItem>();
        foreach (KeyValuePair<int, QuestItem> pair in m_dictQuestObj)
        {
            list.Add(pair.Value);
        }

        return list;
    }

    /// <summary>
    /// Empties both the item dictionary and the model's list, so Init must have run first.
    /// </summary>
    public void Clear()
    {
        m_dictQuestObj.Clear();
        m_QuestInfo.QuestList.Clear();    //任务清理
    }

    public void Init()
    {
        if (!m_IsInit)
        {
            m_IsInit = true;
            m_QuestInfo = new QuestModel();
            InitEventListener();
        }
    }

    public void InitEventListener()
    {
        
    }

    public void RemoveEventListener()
    {
        
    }

    /// <summary>
    /// 获取任务列表信息
    /// </summary>
    /// <param name="data"></param>
    private void onGetQuestInfo(object data)
    {

    }

    /// <summary>
    /// 获取任务列表
    /// </summary>
    /// <returns></returns>
    public List<QuestInfo> getQuestInfoList()
    {
        return m_QuestInfo.QuestList;
    }

    public void setQuestInfoList(List<QuestInfo> list)
    {
        m_QuestInfo.QuestList = list;
        if (m_QuestInfo.QuestList.Count > 0)
        {
            // Example: if the last entry's Id is 7, the tag becomes 8. The tag comes from the last
            // entry, not from the largest Id, and an empty list leaves the tag unchanged.
            ControlsBase<QuestControl>.Instance.m_QuestTag = m_QuestInfo.QuestList[m_QuestInfo.QuestList.Count - 1].Id + 1;
        }
    }

    public void AddQuest(QuestInfo quest)
    {
        // Records a guide entry on the GuideControl instance before appending the quest.
        ControlsBase<GuideControl>.Instance.addGuideRecord("1-0-0-1");
        m_QuestInfo.QuestList.Add(quest);
    }

    public void RefreshQuestProgressView()
    {
        // The null check lets this run safely when no view has registered a callback.
        if (RefreshQuestView != null)
            RefreshQuestView();
    }
}
