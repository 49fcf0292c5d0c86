/*
 * Builds the quest list. Start initializes QuestControl and registers RefreshView as its refresh
 * callback, so the controller can trigger a rebuild later. It then takes the controller's quest
 * list once and builds the rows. Each refresh destroys the old rows, creates one quest_item per
 * quest, fills it in, registers it with the controller, and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestProgressView : ViewBase<QuestProgressView>
{
    public GridLayoutGroup m_Layout;

    private List<QuestInfo> m_QuestList;

    // Use this for initialization
    void Start()
    {
        ControlsBase<QuestControl>.Instance.Init();
        ControlsBase<QuestControl>.Instance.RefreshQuestView = RefreshView;

        m_QuestList = ControlsBase<QuestControl>.Instance.getQuestInfoList();
        InitView();
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    private void InitView()
    {
        RefreshView();
    }

    private void RefreshView()
    {
        // Every RectTransform under m_Layout except objects named Content is destroyed, so rows
        // from an earlier refresh do not pile up.
        RectTransform[] recs = m_Layout.GetComponentsInChildren<RectTransform>();
        foreach (RectTransform rec in recs)
        {
            if (rec.name != "Content")
            {
                Destroy(rec.gameObject);
            }
        }
        for (int i = 0; i < m_QuestList.Count; i++)
        {
            GameObject go = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Quest/quest_item"));
            go.transform.SetParent(m_Layout.transform, false);
            go.GetComponent<QuestItem>().m_QuestId = m_QuestList[i].Id;
            go.GetComponent<QuestItem>().m_QuestInfo = m_QuestList[i];
            go.GetComponent<QuestItem>().RefreshQuest();
            go.GetComponent<QuestItem>().InitNpc();
            // Registering the row under its quest Id is what lets QuickenView look it up in
            // m_dictQuestObj.
            ControlsBase<QuestControl>.Instance.AddQuestObj(m_QuestList[i].Id, go.GetComponent<QuestItem>());
        }
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
    }

    public void ClickClose()
    {
        this.gameObject.SetActive(false);
    }
}
