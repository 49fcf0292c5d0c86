/*
 * Loads static configuration tables through ConfigDataManager.LoadJson into dictionaries keyed by
 * each row's ID when Init runs. Every loader follows one pattern: fetch a typed list by table
 * name, then add each row under its own ID field. Four tables (materials, craft, speed-up, outfit)
 * are stored with object values and also registered in m_DictAllFileData under a numeric prefix,
 * which LoadDataByItemId uses to route an item ID to its table. The other tables are read only
 * through their typed fields.
 */
using System.Collections.Generic;
/// <summary>
/// 文件数据管理器
/// </summary>
public class FileDataManager : Util.Singleton<FileDataManager>
{
    public Dictionary<int, object> m_DictMaterialData = new Dictionary<int, object>(); //材料数据
    public Dictionary<int, object> m_DictCraftData = new Dictionary<int, object>(); //制作相关
    public Dictionary<int, object> m_DictSpeedUpData = new Dictionary<int, object>(); //加速相关
    public Dictionary<int, object> m_DictOutfitData = new Dictionary<int, object>(); //装扮相关
    /// <summary>
    /// Maps an item-ID prefix to its table: 1 materials, 2 craft, 16 speed-up, 19 outfit. Only
    /// these four are registered, so LoadDataByItemId returns default for any other prefix.
    /// </summary>
    public Dictionary<int, Dictionary<int, object>> m_DictAllFileData = new Dictionary<int, Dictionary<int, object>>();
    public Dictionary<int, QuestDataDefine> m_DictQuestData = new Dictionary<int, QuestDataDefine>(); //任务数据
    public Dictionary<int, SkillDataDefine> m_DictSkillData = new Dictionary<int, SkillDataDefine>(); //技能
    public Dictionary<int, AdventurersTalks> m_AdventurersTalksData = new Dictionary<int, AdventurersTalks>(); //冒险家对话
    public Dictionary<int, QuestAreaDefine> m_QuestAreaData = new Dictionary<int, QuestAreaDefine>(); //任务类别
    public Dictionary<int, AdventurerNameDefine> m_AdventurerNameData = new Dictionary<int, AdventurerNameDefine>(); //mpc名字
    public Dictionary<int, QuestNameDefine> m_QuestNameData = new Dictionary<int, QuestNameDefine>(); //任务名字

    public Dictionary<int, PlayerLevelDefine> m_DictPlayerLvData = new Dictionary<int, PlayerLevelDefine>(); //玩家等级
    public Dictionary<int, NpcLevelDefine> m_DictNpcLvData = new Dictionary<int, NpcLevelDefine>(); //NPC等级

    /// <summary>
    /// Must run only once. Every loader uses Dictionary.Add, so a second call throws
    /// ArgumentException on the first row already present. The same happens within a single load if
    /// a table holds two rows with the same ID.
    /// </summary>
    public void Init()
    {
        LoadMaterialData();
        LoadCraftData();
        LoadQuestData();
        LoadSkillData();
        LoadSpeedUpData();
        LoadOutfitData();
        LoadAdventurersTalksData();
        LoadQuestAreaData();
        LoadAdventurerNameData();
        LoadQuestNameData();
        LoadPlayerLvData();
        LoadNpcLvData();
    }

    void LoadMaterialData()
    {
        // For LoadDataByItemId to reach these rows, material Item_IDs must have at most five
        // digits and start with 1.
        List<MaterialsDataDefine> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<MaterialsDataDefine>("Materials"); //获取材料数据
        for (int i = 0; i < tmpList.Count; i++)
        {
            MaterialsDataDefine data = tmpList[i];
            m_DictMaterialData.Add(tmpList[i].Item_ID, data);
        }
        // The map holds the same dictionary instance that was just filled, not a copy.
        m_DictAllFileData.Add(1, m_DictMaterialData);
    }

    void LoadCraftData()
    {
        List<CraftDataDefine> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<CraftDataDefine>("Craft"); //获取研究中心数据
        for (int i = 0; i < tmpList.Count; i++)
        {
            CraftDataDefine data = tmpList[i];
            m_DictCraftData.Add(tmpList[i].Item_ID, data);
        }
        // Craft rows are found by LoadDataByItemId only if their Item_ID has at most five digits
        // and starts with 2.
        m_DictAllFileData.Add(2, m_DictCraftData);
    }

    void LoadOutfitData()
    {
        List<NpcOutfitDefine> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<NpcOutfitDefine>("AdventurersOutfit"); //获取冒险家装备
        for (int i = 0; i < tmpList.Count; i++)
        {
            NpcOutfitDefine data = tmpList[i];
            m_DictOutfitData.Add(tmpList[i].Item_ID, data);
        }
        // Outfit IDs need six or more digits starting with 19 to be reached through
        // LoadDataByItemId, because longer IDs are routed by their first two digits.
        m_DictAllFileData.Add(19, m_DictOutfitData);
    }

    void LoadQuestData()
    {
        // Quest rows are keyed by ID and are not registered in m_DictAllFileData, so they are read
        // only through m_DictQuestData.
        List<QuestDataDefine> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<QuestDataDefine>("QuestTimes");//任务数据
        for (int i = 0; i < tmpList.Count; i++)
        {
            QuestDataDefine data = tmpList[i];
            m_DictQuestData.Add(tmpList[i].ID, data);
        }
    }

    void LoadSkillData()
    {
        List<SkillDataDefine> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<SkillDataDefine>("Skills");//技能数据
        for (int i = 0; i < tmpList.Count; i++)
        {
            SkillDataDefine data = tmpList[i];
            m_DictSkillData.Add(tmpList[i].SkillID, data);
        }
    }

    //LoadSpeedUpData
    void LoadSpeedUpData()
    {
        List<SpeedUpDefine> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<SpeedUpDefine>("SpeedUp");//加速数据
        for (int i = 0; i < tmpList.Count; i++)
        {
            SpeedUpDefine data = tmpList[i];
            m_DictSpeedUpData.Add(tmpList[i].Item_ID, data);
        }
        // Speed-up Item_IDs need six or more digits starting with 16 to resolve through
        // LoadDataByItemId.
        m_DictAllFileData.Add(16, m_DictSpeedUpData);
    }

    //AdventurersTalks
    void LoadAdventurersTalksData()
    {
        List<AdventurersTalks> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<AdventurersTalks>("AdventurersTalks");
        for (int i = 0; i < tmpList.Count; i++)
        {
            AdventurersTalks data = tmpList[i];
            m_AdventurersTalksData.Add(tmpList[i].ID, data);
        }
    }

    void LoadQuestAreaData()
    {
        List<QuestAreaDefine> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<QuestAreaDefine>("QuestArea");
        for (int i = 0; i < tmpList.Count; i++)
        {
            QuestAreaDefine data = tmpList[i];
            m_QuestAreaData.Add(tmpList[i].ID, data);
        }
    }

    void LoadAdventurerNameData()
    {
        List<AdventurerNameDefine> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<AdventurerNameDefine>("AdventurerNameList");
        for (int i = 0; i < tmpList.Count; i++)
        {
            AdventurerNameDefine data = tmpList[i];
            m_AdventurerNameData.Add(tmpList[i].ID, data);
        }
    }

    void LoadQuestNameData()
    {
        List<QuestNameDefine> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<QuestNameDefine>("QuestNameList");
        for (int i = 0; i < tmpList.Count; i++)
        {
            QuestNameDefine data = tmpList[i];
            m_QuestNameData.Add(tmpList[i].ID, data);
        }
    }

    void LoadPlayerLvData()
    {
        List<PlayerLevelDefine> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<PlayerLevelDefine>("PlayerLevelUpRequirement");
        for (int i = 0; i < tmpList.Count; i++)
        {
            PlayerLevelDefine data = tmpList[i];
            m_DictPlayerLvData.Add(tmpList[i].ID, data);
        }
    }

    void LoadNpcLvData()
    {
        List<NpcLevelDefine> tmpList = Util.Singleton<ConfigDataManager>.Instance.LoadJson<NpcLevelDefine>("AdventurerLevelUpRequirement");
        for (int i = 0; i < tmpList.Count; i++)
        {
            NpcLevelDefine data = tmpList[i];
            m_DictNpcLvData.Add(tmpList[i].ID, data);
        }
    }


    /// <summary>
    /// 通过物品ID获取  
    /// </summary>
    /// <param name="itemId">物品ID</param>
    /// <returns>物品数据</returns>
    public T LoadDataByItemId<T>(int itemId)
    {
        // Picks the table from the leading digits of the ID: IDs longer than five digits use their
        // first two digits, and shorter ones use the first digit. For example, 123456 gives prefix
        // 12, which is not registered, so default(T) is returned. 10023 gives prefix 1 and is
        // looked up in the material table. 190001 gives 19, the outfit table.
        int tmpId = itemId;
        string tmpStr = tmpId.ToString();
        if (tmpStr.Length > 5)
        {
            tmpStr = tmpStr.Substring(0, 2);
            tmpId = int.Parse(tmpStr);
        }
        else
        {
            tmpStr = tmpStr.Substring(0, 1);
            tmpId = int.Parse(tmpStr);
        }

        if (m_DictAllFileData.ContainsKey(tmpId))
        {
            // Once the prefix matches, the item itself must exist. The inner indexer throws
            // KeyNotFoundException for an unknown ID, and the cast throws InvalidCastException if
            // T is not the stored row type, such as MaterialsDataDefine for prefix 1.
            object obj = m_DictAllFileData[tmpId][itemId];
            return (T)obj;
        }
        return default(T);
    }
}
