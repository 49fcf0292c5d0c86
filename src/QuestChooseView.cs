/*
 * Builds the quest setup panel, then turns the player's picks into a new quest record. Start loads
 * the duration and region tables, fills both lists with item prefabs wired to the click handlers,
 * and preselects the first entry of each. Those handlers store one-based tags that key the same
 * tables. ClickStartQuest reads the selected character, derives the run time from its speed and
 * skills, rolls rewards through randomRewards, and hands the finished QuestInfo to the quest
 * controller before switching to the progress view. The two tags and the two table references are
 * the state shared between setup, selection and start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuestChooseView : ViewBase<QuestChooseView>
{
    public VerticalLayoutGroup m_QuestTimeContent;
    public VerticalLayoutGroup m_QuestAreaContent;

    /// <summary>
    /// Filled by InitView with the "choose" child of each spawned item, in spawn order, so list
    /// index i matches table key i + 1.
    /// </summary>
    public List<Transform> m_TimeBtn;
    public List<Transform> m_AreaBtn;
    public Text m_QuestText;

    /// <summary>
    /// Keyed from 1: InitView and OnClickAreaChoose read key i + 1 for list index i, so keys are
    /// expected to run from 1 to Count without gaps.
    /// </summary>
    private Dictionary<int, QuestAreaDefine> questAreaData;
    private Dictionary<int, QuestDataDefine> questTimeData;

    /// <summary>
    /// One-based keys into questTimeData and questAreaData; they stay zero until Start's preselect
    /// calls set both to 1.
    /// </summary>
    private int m_CheckTimeTag;
    private int m_CheckAreaTag;

    void Start()
    {
        // Order matters: InitView reads the tables loaded here and fills the button lists, and the
        // two preselect calls need those lists to toggle checkmarks and to show the first region's
        // description.
        InitData();
        InitView();
        OnClickTimeChoose(0);
        OnClickAreaChoose(0);
    }

    void Update()
    {

    }

    void InitData()
    {
        // Fresh lists replace anything assigned in the Inspector, so only the buttons spawned by
        // InitView are tracked.
        m_TimeBtn = new List<Transform>();
        m_AreaBtn = new List<Transform>();

        questAreaData = Util.Singleton<FileDataManager>.Instance.m_QuestAreaData;
        questTimeData = Util.Singleton<FileDataManager>.Instance.m_DictQuestData;
    }

    void InitView()
    {
        // GetComponentsInChildren includes the container's own Transform, so the name check keeps
        // the root while every other child is destroyed; Destroy is deferred to the end of the
        // frame, so the old items still exist while the new ones are added.
        Transform[] TimeArray = m_QuestTimeContent.GetComponentsInChildren<Transform>();
        foreach (Transform tran in TimeArray)
        {
            if (tran.name != "QuestTimeContent")
            {
                Destroy(tran.gameObject);
            }
        }
        // Exactly four duration entries are built, reading keys 1 to 4 from questTimeData, however
        // many rows the table holds.
        for (int i = 0; i < 4; i++)
        {
            GameObject timeItem = Instantiate(ResourcesLoad.Load("Prefab/Quest/QuestChooseItem"), Vector3.zero, Quaternion.identity) as GameObject;
            timeItem.transform.SetParent(m_QuestTimeContent.transform, false);
            Transform[] trans = timeItem.transform.GetComponentsInChildren<Transform>();
            // The listener captures this per-iteration copy; capturing i itself would give every
            // button the loop's final value, 4.
            int idx = i;
            foreach (Transform tran in trans)
            {
                switch (tran.name)
                {
                    case "choose":
                        m_TimeBtn.Add(tran);
                        tran.GetComponent<Button>().onClick.AddListener(delegate () { OnClickTimeChoose(idx); });
                        break;
                    case "name":
                        // Runs during this iteration, so i still holds the current index;
                        // TimeToString treats the row's length as seconds and turns it into hour
                        // and minute text.
                        tran.GetComponent<Text>().text = TimeToString(questTimeData[i + 1].QuestLength);
                        break;
                    default:
                        break;
                }
            }
        }
        m_QuestTimeContent.transform.localPosition = new Vector3(1.5f, 0, 0);


        Transform[] AreaArray = m_QuestAreaContent.GetComponentsInChildren<Transform>();
        foreach (Transform tran in AreaArray)
        {
            if (tran.name != "QuestAreaContent")
            {
                Destroy(tran.gameObject);
            }
        }
        // Unlike the duration list, one item is built per region row.
        for (int i = 0; i < questAreaData.Count; i++)
        {
            GameObject areaItem = Instantiate(ResourcesLoad.Load("Prefab/Quest/QuestChooseItem"), Vector3.zero, Quaternion.identity) as GameObject;
            areaItem.transform.SetParent(m_QuestAreaContent.transform, false);
            Transform[] trans = areaItem.transform.GetComponentsInChildren<Transform>();
            int idx = i;
            foreach (Transform tran in trans)
            {
                switch (tran.name)
                {
                    case "choose":
                        m_AreaBtn.Add(tran);
                        tran.GetComponent<Button>().onClick.AddListener(delegate () { OnClickAreaChoose(idx); });
                        break;
                    case "name":
                        tran.GetComponent<Text>().text = questAreaData[i + 1].AreaName;
                        break;
                    default:
                        break;
                }
            }
        }
    }


    public void OnClickTimeChoose(int x)
    {
        // Converts the zero-based button index to the one-based table key, so index 0 selects key
        // 1.
        m_CheckTimeTag = x + 1;
        // Only the clicked button's Checkmark child is shown, giving radio-button behaviour; an
        // index past the end of the list shows none but still stores the tag.
        for (int i = 0; i < m_TimeBtn.Count; i++)
        {
            if (i == x)
            {
                m_TimeBtn[i].Find("Checkmark").gameObject.SetActive(true);
            }
            else
            {
                m_TimeBtn[i].Find("Checkmark").gameObject.SetActive(false);
            }
        }
    }

    public void OnClickAreaChoose(int x)
    {
        m_CheckAreaTag = x + 1;
        for (int i = 0; i < m_AreaBtn.Count; i++)
        {
            if (i == x)
            {
                m_AreaBtn[i].Find("Checkmark").gameObject.SetActive(true);
                // The description text follows the checked region, read with the same
                // index-plus-one key.
                m_QuestText.text = questAreaData[x + 1].AreaDescription;
            }
            else
            {
                m_AreaBtn[i].Find("Checkmark").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Takes a tag already in key form, unlike OnClickTimeChoose, and leaves the checkmarks alone;
    /// repeating the current tag returns before logging.
    /// </summary>
    public void ClickChooseTime(int tag)
    {
        if (m_CheckTimeTag == tag)
        {
            return;
        }
        m_CheckTimeTag = tag;
        Debug.Log("Time:" + m_CheckTimeTag);
    }

    /// <summary>
    /// Same as ClickChooseTime, for the region tag.
    /// </summary>
    public void ClickChooseArea(int tag)
    {
        if (m_CheckAreaTag == tag)
        {
            return;
        }
        m_CheckAreaTag = tag;
        Debug.Log("Area:" + m_CheckAreaTag);
    }

    public void ClickStartQuest()
    {
        // Two guards run before anything changes: a character already on a quest, or one with
        // energy under 10, gets a tip dialog and no quest.
        if (ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_IsQuest == true)
        {
            ControlsBase<PopDialogControl>.Instance.popTipsDialog("任务进行中");
            return;
        }
        if (ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_Energy < 10)
        {
            ControlsBase<PopDialogControl>.Instance.popTipsDialog("精力不足");
            return;
        }

        Debug.Log("Start Quest");
        int time = 0;
        int times = 0;
        time = questTimeData[m_CheckTimeTag].QuestLength;
        times = questTimeData[m_CheckTimeTag].QuestTimes;
        // The controller's counter is bumped first, and its new value becomes the quest Id.
        ControlsBase<QuestControl>.Instance.m_QuestTag += 1;
        QuestInfo info = new QuestInfo();
        info.Id = ControlsBase<QuestControl>.Instance.m_QuestTag;
        info.NpcId = ControlsBase<NpcControl>.Instance.m_SelectNpcId;
        // Scales the base length by 1 - Speed / 800, so a higher speed gives a shorter quest.
        float rate = 1 - ControlsBase<NpcControl>.Instance.GetNpcObj(info.NpcId).m_Speed / 800;
        info.Time = time * rate;
        // Skill 8 cuts the time by SkillData percent, using the skill row whose level matches the
        // character's; for example 450 with SkillData 10 becomes 405.
        if (ControlsBase<NpcControl>.Instance.GetNpcObj(info.NpcId).m_Skill.ContainsKey(8))
        {
            foreach (KeyValuePair<int, SkillDataDefine> k in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (k.Value.SameSkill == 8 && k.Value.CurrentSkillLevel == ControlsBase<NpcControl>.Instance.GetNpcObj(info.NpcId).m_Skill[8])
                {
                    info.Time -= info.Time * (k.Value.SkillData / 100f);
                    break;
                }

            }
        }
        // Skill 11 lengthens the time by SkillData percent, taking the first row with SameSkill 11
        // found in the table, without comparing its level to the character's.
        if(ControlsBase<NpcControl>.Instance.GetNpcObj(info.NpcId).m_Skill.ContainsKey(11))
        {
            foreach (KeyValuePair<int, SkillDataDefine> k in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (k.Value.SameSkill == 11)
                {
                    info.Time += info.Time * (k.Value.SkillData / 100f);
                    break;
                }
            }
        }
        info.Times = times;
        // The start stamp comes from the same TimeUtil call that QuestItem subtracts from when it
        // computes the remaining time.
        info.StartTime = TimeUtil.GetTimeStamp(true);
        info.Area = m_CheckAreaTag;
        info.QuestName = getQestName();
        info.QuestContent = "采集10株月见草";
        // Rewards are rolled now and stored on the quest, so completing it later pays out this
        // fixed list; an empty result aborts before the character or the controller is told about
        // the quest.
        Dictionary<int, int> temDic = randomRewards(info);
        if (temDic.Count <= 0)
        {
            ControlsBase<PopDialogControl>.Instance.popTipsDialog("任务异常");
            return;
        }
        // JsonUtility cannot serialize a Dictionary directly, so the Serialization wrapper is
        // used; QuestItem.getMaterial reads it back through the same wrapper.
        info.RewardList = JsonUtility.ToJson(new Serialization<int, int>(temDic));

        ControlsBase<NpcControl>.Instance.GetNpcObj(info.NpcId).StartQuest();

        // Analytics events keyed by the chosen length and the region number.
        ControlsBase<StatisticControl>.Instance.CustomEvent("QuestTime_" + questTimeData[m_CheckTimeTag].QuestLength, 1);
        ControlsBase<StatisticControl>.Instance.CustomEvent("QuestArea_" + m_CheckAreaTag, 1);
        ControlsBase<QuestControl>.Instance.AddQuest(info);

        // Hides the game view and shows the progress view, then refreshes it after AddQuest so the
        // new quest is listed.
        ViewBase<GameView>.Instance.HideView();
        ViewBase<GameView>.Instance.showProgressView(true);
        ControlsBase<QuestControl>.Instance.RefreshQuestProgressView();
    }

    string getQestName()
    {
        // Random.Range with ints excludes the upper bound, so names keyed 1 to N take N + 1.
        string name = Util.Singleton<FileDataManager>.Instance.m_QuestNameData[UnityEngine.Random.Range(1, Util.Singleton<FileDataManager>.Instance.m_QuestNameData.Count + 1)].QuestNameCN;
        return name;
    }

    public Dictionary<int, int> randomRewards(QuestInfo questInfo)
    {
        // The materials table is loaded on every call and filtered to entries whose Location
        // equals the quest's region tag.
        List<MaterialsDataDefine> allPlantsData = Util.Singleton<ConfigDataManager>.Instance.LoadJson<MaterialsDataDefine>("Materials");

        List<MaterialsDataDefine> plantsData = new List<MaterialsDataDefine>();
        foreach (MaterialsDataDefine data in allPlantsData)
        {
            if (data.Location == questInfo.Area)
            {
                plantsData.Add(data);
            }
        }

        // weightList holds running upper bounds, not single weights: weights 10, 30 and 60 give
        // bounds 10, 40 and 100 with weightTotal 100, and a pick of 25 falls under 40, so the
        // second material wins.
        int weightTotal = 0;
        int[] weightList = new int[plantsData.Count];
        for (int i = 0; i < plantsData.Count; i++)
        {
            // With skills 4 and 5 both known, Type 2 materials add skill 4's SkillData to their
            // weight and all others add skill 5's, each taken from the row matching the
            // character's skill level; if no row matches, the entry keeps bound 0 and adds nothing
            // to the total.
            if (ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Skill.ContainsKey(4) && ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Skill.ContainsKey(5))
            {
                foreach (KeyValuePair<int, SkillDataDefine> k in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
                {
                    if (plantsData[i].Type == 2)
                    {
                        if (k.Value.SameSkill == 4 && k.Value.CurrentSkillLevel == ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Skill[4])
                        {
                            weightList[i] = weightTotal + plantsData[i].Obtain_Weight + k.Value.SkillData;
                            weightTotal += plantsData[i].Obtain_Weight + k.Value.SkillData;
                            break;
                        }
                    }
                    else
                    {
                        if (k.Value.SameSkill == 5 && k.Value.CurrentSkillLevel == ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Skill[5])
                        {
                            weightList[i] = weightTotal + plantsData[i].Obtain_Weight + k.Value.SkillData;
                            weightTotal += plantsData[i].Obtain_Weight + k.Value.SkillData;
                            break;
                        }
                    }

                }
            }
            else if (ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Skill.ContainsKey(4))
            {
                foreach (KeyValuePair<int, SkillDataDefine> k in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
                {
                    if (plantsData[i].Type == 2)
                    {
                        if (k.Value.SameSkill == 4 && k.Value.CurrentSkillLevel == ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Skill[4])
                        {
                            weightList[i] = weightTotal + plantsData[i].Obtain_Weight + k.Value.SkillData;
                            weightTotal += plantsData[i].Obtain_Weight + k.Value.SkillData;
                            break;
                        }
                    }
                    else
                    {
                        weightList[i] = weightTotal + plantsData[i].Obtain_Weight;
                        weightTotal += plantsData[i].Obtain_Weight;
                        break;
                    }
                }
            }
            else if (ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Skill.ContainsKey(5))
            {
                foreach (KeyValuePair<int, SkillDataDefine> k in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
                {
                    if (plantsData[i].Type == 1)
                    {
                        if (k.Value.SameSkill == 5 && k.Value.CurrentSkillLevel == ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Skill[5])
                        {
                            weightList[i] = weightTotal + plantsData[i].Obtain_Weight + k.Value.SkillData;
                            weightTotal += plantsData[i].Obtain_Weight + k.Value.SkillData;
                            break;
                        }
                    }
                    else
                    {
                        weightList[i] = weightTotal + plantsData[i].Obtain_Weight;
                        weightTotal += plantsData[i].Obtain_Weight;
                        break;
                    }
                }
            }
            else
            {
                // No weight skill: base Obtain_Weight only.
                weightList[i] = weightTotal + plantsData[i].Obtain_Weight;
                weightTotal += plantsData[i].Obtain_Weight;
            }
        }


        Dictionary<int, int> tempDic = new Dictionary<int, int>();
        // Number of draws is round(Times × (Level × 2/5 + 2) × Combat / 28); Times 2, Level 5 and
        // Combat 14 give 2 × 4 × 14 / 28 = 4 draws.
        int random = Mathf.RoundToInt(  questInfo.Times * (((ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Level * 2f / 5f) + 2f) * ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Combat) / 28f);

        if (ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Skill.ContainsKey(7))
        {
            foreach (KeyValuePair<int, SkillDataDefine> k in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (k.Value.SameSkill == 7 && k.Value.CurrentSkillLevel == ControlsBase<NpcControl>.Instance.GetNpcObj(questInfo.NpcId).m_Skill[7])
                {
                    // Skill 7 gives a SkillData percent chance to double the roll count; the roll
                    // is 0 to 99.
                    int skillRandom = UnityEngine.Random.Range(0, 100);
                    if (skillRandom < k.Value.SkillData)
                    {
                        random = random * 2;
                    }
                    break;
                }

            }
        }

        // Each draw picks one material and adds one to its count under Item_ID, so the result maps
        // item id to quantity, and the counts sum to the number of successful draws.
        for (int i = 0; i < random; i++)
        {
            int probability = UnityEngine.Random.Range(0, weightTotal);//先生成一个随机数  
            MaterialsDataDefine oreId = null;
            // Takes the first bound above the pick; an empty region table leaves the result
            // empty, which the caller treats as a failed start.
            for (int j = 0; j < weightList.Length; j++)
            {
                if (probability < weightList[j])
                {
                    oreId = plantsData[j];
                    if (!tempDic.ContainsKey(oreId.Item_ID))
                    {
                        tempDic.Add(oreId.Item_ID, 1);
                    }
                    else
                    {
                        tempDic[oreId.Item_ID] += 1;
                    }
                    break;
                }
            }
        }

        return tempDic;
    }

    /// <summary>
    /// Treats time as seconds: 5400 gives 1 hour 30 minutes, 7200 drops the zero minutes and shows
    /// hours only, and anything under 3600 shows whole minutes, so 90 gives 1 minute.
    /// </summary>
    private string TimeToString(int time)
    {
        if (time >= 3600)
        {
            int minute = time % 3600 / 60;
            if (minute > 0)
            {
                return (int)(time / 3600) + "小时" + minute + "分钟";
            }
            else
            {
                return (int)(time / 3600) + "小时";
            }
        }
        else
        {
            return (int)(time / 60) + "分钟";
        }
    }

}
