/*
 * Persists game state as one JSON string under LocalDataDefine.LOCAL_KEY_USER_SAVEDATA and
 * restores it into the controllers that own it. SaveDate collects furniture and NPCs into flat
 * info records and copies quest, craft, user, setting and guide data as returned. It also turns
 * each int-to-int dictionary into a nested JSON string via Serialization<int, int>. ReadData
 * parses the string back into m_Data and pushes each part to its controller. The two methods share
 * m_Data, which Init creates empty, and must stay mirror images of each other.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveDataManager : Util.Singleton<SaveDataManager>
{
    /// <summary>
    /// JsonUtility handles only Serializable classes with public fields, and it cannot serialise a
    /// Dictionary, which is why the backpack fields are held as JSON strings. Field names become
    /// the JSON keys, so renaming one stops existing saves from filling it.
    /// </summary>
    [System.Serializable]
    class Data  //数据结构
    {
        public UserInfo UserData;   //用户信息
        public SettingInfo SettingData; //设置信息
        public DrawCardInfo DrawCardData; //抽卡信息
        public GuideInfo GuideData;//引导信息
        public List<FurnitureInfo> FurnitureData;   //家具信息 
        public List<QuestInfo> QuestData;   //任务信息
        public List<CreateInfo> CreateData; //制作信息
        public List<NpcInfo> NpcData;   //NPC信息   
        public string BackpackData; //背包信息   
        public string FoodData; //背包食物信息  
        public string PropData; //背包道具信息  
    }

    /// <summary>
    /// ReadData replaces this object entirely, and SaveDate rebuilds every field before writing.
    /// </summary>
    private Data m_Data;    //数据

    protected override void Init()
    {
        m_Data = new Data();
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    public bool ReadData()
    {
        string myJsonString = Util.Singleton<LocalDataManager>.Instance.getStringValue(LocalDataDefine.LOCAL_KEY_USER_SAVEDATA, string.Empty);
        // A null, empty or "{}" string counts as no save: the method returns false and no
        // controller is touched.
        if (myJsonString != "{}" && !string.IsNullOrEmpty(myJsonString))
        {
            // The loaded object replaces m_Data entirely and becomes the base that the next
            // SaveDate overwrites.
            m_Data = JsonUtility.FromJson<Data>(myJsonString);

            //用户信息
            ControlsBase<UserBaseInfoControl>.Instance.setUserData(m_Data.UserData);

            //设置信息
            ControlsBase<SettingControl>.Instance.setData(m_Data.SettingData);
            

            //任务
            ControlsBase<QuestControl>.Instance.setQuestInfoList(m_Data.QuestData);            

            //制作
            ControlsBase<CreateControl>.Instance.setCreateInfoList(m_Data.CreateData);        

            //引导
            ControlsBase<GuideControl>.Instance.setData(m_Data.GuideData);

            //家具
            foreach (FurnitureInfo tmpData in m_Data.FurnitureData)
            {
                // Each saved record becomes a new Furniture. Location 2 restores the floor grid
                // position and any other value restores the wall position, matching how SaveDate
                // chose which one to store.
                Furniture tmpFurniture = new Furniture();
                tmpFurniture.m_furnitureID = tmpData.id;
                //工作台需要额外的坐标来调整底座位置
                tmpFurniture.m_LocationType = tmpData.location;
                if (tmpFurniture.m_LocationType == 2)
                {
                    tmpFurniture.m_InFloorGridEndPos = tmpData.pos;
                }
                else
                    tmpFurniture.m_InWallGridEndPos = tmpData.pos;

                tmpFurniture.m_furnitureType = tmpData.type;
                tmpFurniture.m_furnitureToward = tmpData.toward;
                tmpFurniture.m_IsRug = tmpData.isRug;
                tmpFurniture.m_IsCanPlace = tmpData.canPlace;
                tmpFurniture.m_IsHaveDesktop = tmpData.haveDesktop;
                tmpFurniture.m_fatherId = tmpData.fatherId;
                tmpFurniture.m_IsInScene = tmpData.inScene;
                tmpFurniture.m_IsComplete = tmpData.isComplete;

                // An object already registered under the same ID is replaced, so loading into a
                // populated controller does not duplicate entries.
                if (ControlsBase<FurnitureControl>.Instance.m_dictFurnitureObj.ContainsKey(tmpFurniture.m_furnitureID))
                {
                    ControlsBase<FurnitureControl>.Instance.m_dictFurnitureObj[tmpFurniture.m_furnitureID] = tmpFurniture;
                }
                else
                    ControlsBase<FurnitureControl>.Instance.m_dictFurnitureObj.Add(tmpFurniture.m_furnitureID, tmpFurniture);
                // The tag follows the last record in list order, not the highest ID: saved IDs 3,
                // 7, 5 leave it at 6.
                ControlsBase<FurnitureControl>.Instance.m_FurnitureTag = tmpData.id + 1;
            }         

            //NPC
            for (int i = 0; i < m_Data.NpcData.Count; i++)
            {
                // NPC records are copied field by field, with the skill and skill-experience
                // dictionaries parsed from their nested JSON strings.
                Npc tmpNpc = new Npc();
                tmpNpc.m_npcID = m_Data.NpcData[i].Id;
                tmpNpc.m_RecoveryStartTime = m_Data.NpcData[i].RecoveryStartTime;
                tmpNpc.m_EatStartTime = m_Data.NpcData[i].EatStartTime;
                tmpNpc.m_IsQuest = m_Data.NpcData[i].isQuest;
                tmpNpc.m_IsInScene = m_Data.NpcData[i].isInScene;
                tmpNpc.m_NpcName = m_Data.NpcData[i].Name;
                tmpNpc.m_Level = m_Data.NpcData[i].Lv;
                tmpNpc.m_Exp = m_Data.NpcData[i].Exp;
                tmpNpc.m_InitMaxEnergy = m_Data.NpcData[i].InitMaxEnergy;
                tmpNpc.m_Energy = m_Data.NpcData[i].Energy;
                tmpNpc.m_EnergyInitGrowth = m_Data.NpcData[i].EnergyInitGrowth;
                tmpNpc.m_InitCombat = m_Data.NpcData[i].InitCombat;
                tmpNpc.m_CombatInitGrowth = m_Data.NpcData[i].CombatInitGrowth;
                tmpNpc.m_InitSpeed = m_Data.NpcData[i].InitSpeed;
                tmpNpc.m_SpeedInitGrowth = m_Data.NpcData[i].SpeedInitGrowth;
                tmpNpc.m_GridEndPos = m_Data.NpcData[i].Pos;
                tmpNpc.m_Skill = JsonUtility.FromJson<Serialization<int, int>>(m_Data.NpcData[i].Skill).ToDictionary();
                tmpNpc.m_SkillExp = JsonUtility.FromJson<Serialization<int, int>>(m_Data.NpcData[i].SkillExp).ToDictionary();
                tmpNpc.m_OutFit = m_Data.NpcData[i].Outfit;
                tmpNpc.m_OutfitRGB = m_Data.NpcData[i].OutfitRgb;
                tmpNpc.m_ChatList = m_Data.NpcData[i].chatList;

                // The same replace-or-add rule as for furniture applies here. The tag is taken
                // with Mathf.Max against its current value, so a tag of 10 stays 10 when the saved
                // IDs are 3 and 7.
                if (ControlsBase<NpcControl>.Instance.m_dictNpcObj.ContainsKey(tmpNpc.m_npcID))
                {
                    ControlsBase<NpcControl>.Instance.m_dictNpcObj[tmpNpc.m_npcID] = tmpNpc;
                }
                else
                    ControlsBase<NpcControl>.Instance.m_dictNpcObj.Add(tmpNpc.m_npcID, tmpNpc);
                // The next NPC tag is one above the highest saved ID.
                ControlsBase<NpcControl>.Instance.m_NpcTag = Mathf.Max(ControlsBase<NpcControl>.Instance.m_NpcTag, m_Data.NpcData[i].Id + 1);

            }

            //背包
            if (!string.IsNullOrEmpty(m_Data.BackpackData))
            {
                // Each backpack string is applied only when non-empty; an empty one leaves that
                // controller's current contents unchanged.
                ControlsBase<BackpackControl>.Instance.setBackpackInfoList(JsonUtility.FromJson<Serialization<int, int>>(m_Data.BackpackData).ToDictionary());
            }

            if (!string.IsNullOrEmpty(m_Data.FoodData))
            {
                ControlsBase<BackpackControl>.Instance.setDictFoodBackpack(JsonUtility.FromJson<Serialization<int, int>>(m_Data.FoodData).ToDictionary());
            }

            if (!string.IsNullOrEmpty(m_Data.PropData))
            {
                ControlsBase<BackpackControl>.Instance.setDictPropBackpack(JsonUtility.FromJson<Serialization<int, int>>(m_Data.PropData).ToDictionary());
            }
            
            //抽卡数据
            if (!string.IsNullOrEmpty(m_Data.DrawCardData.OnceDrawReward))
            {
                // Draw-card rewards follow the same rule, each applied only when its string is
                // non-empty.
                ControlsBase<DrawCardControl>.Instance.setOnceReward(JsonUtility.FromJson<Serialization<int, int>>(m_Data.DrawCardData.OnceDrawReward).ToDictionary());
            }
            if (!string.IsNullOrEmpty(m_Data.DrawCardData.RewardList))
            {
                ControlsBase<DrawCardControl>.Instance.setRewardList(JsonUtility.FromJson<Serialization<int, int>>(m_Data.DrawCardData.RewardList).ToDictionary());
            }

            // Reached only after every part above has been applied.
            return true;
        }
        return false;
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    public void SaveDate()
    {
        // Nothing is written while the game view is in edit mode, so the stored save keeps its
        // previous contents.
        if (ViewBase<GameView>.Instance.m_IsEditMode)
            return;

        //家具
        List<Furniture> tmpList = ControlsBase<FurnitureControl>.Instance.GetAllFurnitureObj();
        // Fresh lists are built each time, so furniture and NPCs no longer held by their
        // controllers drop out of the save.
        m_Data.FurnitureData = new List<FurnitureInfo>();
        foreach (Furniture tmpFurniture in tmpList)
        {
            FurnitureInfo tmpData = new FurnitureInfo();
            tmpData.id = tmpFurniture.m_furnitureID;
            //工作台需要额外的坐标来调整底座位置
            tmpData.location = tmpFurniture.m_LocationType;
            // The same location-2 rule as in ReadData decides whether the floor or the wall grid
            // position is stored.
            if (tmpData.location == 2)
            {
                tmpData.pos = tmpFurniture.m_InFloorGridEndPos;
            }
            else
                tmpData.pos = tmpFurniture.m_InWallGridEndPos;

            tmpData.toward = tmpFurniture.m_furnitureToward;
            tmpData.type = tmpFurniture.m_furnitureType;
            tmpData.isRug = tmpFurniture.m_IsRug;
            tmpData.canPlace = tmpFurniture.m_IsCanPlace;
            tmpData.haveDesktop = tmpFurniture.m_IsHaveDesktop;
            tmpData.fatherId = tmpFurniture.m_fatherId;
            tmpData.inScene = tmpFurniture.m_IsInScene;
            tmpData.isComplete = tmpFurniture.m_IsComplete;
            m_Data.FurnitureData.Add(tmpData);
        }

        //NPC
        List<Npc> tmpNpcList = ControlsBase<NpcControl>.Instance.GetAllNpcObj();
        m_Data.NpcData = new List<NpcInfo>();
        foreach (Npc tmpNpc in tmpNpcList)
        {
            NpcInfo tmpData = new NpcInfo();
            tmpData.Id = tmpNpc.m_npcID;
            tmpData.isQuest = tmpNpc.m_IsQuest;
            tmpData.isInScene = tmpNpc.m_IsInScene;
            tmpData.RecoveryStartTime = tmpNpc.m_RecoveryStartTime;
            tmpData.EatStartTime = tmpNpc.m_EatStartTime;
            tmpData.Name = tmpNpc.m_NpcName;
            tmpData.Lv = tmpNpc.m_Level;
            tmpData.Exp = tmpNpc.m_Exp;
            tmpData.InitMaxEnergy = tmpNpc.m_InitMaxEnergy;
            tmpData.Energy = tmpNpc.m_Energy;
            tmpData.EnergyInitGrowth = tmpNpc.m_EnergyInitGrowth;
            tmpData.InitCombat = tmpNpc.m_InitCombat;
            tmpData.CombatInitGrowth = tmpNpc.m_CombatInitGrowth;
            tmpData.InitSpeed = tmpNpc.m_InitSpeed;
            tmpData.SpeedInitGrowth = tmpNpc.m_SpeedInitGrowth;
            tmpData.Pos = tmpNpc.m_GridEndPos;
            // Skill dictionaries are stored as JSON strings, which ReadData parses back with the
            // same Serialization<int, int> wrapper.
            tmpData.Skill = JsonUtility.ToJson(new Serialization<int, int>(tmpNpc.m_Skill));
            tmpData.SkillExp = JsonUtility.ToJson(new Serialization<int, int>(tmpNpc.m_SkillExp));
            tmpData.Outfit = tmpNpc.m_OutFit;
            tmpData.chatList = tmpNpc.m_ChatList;
            tmpData.OutfitRgb = tmpNpc.m_OutfitRGB;
            m_Data.NpcData.Add(tmpData);
        }
        //任务
        m_Data.QuestData = ControlsBase<QuestControl>.Instance.getQuestInfoList();

        //制作
        m_Data.CreateData = ControlsBase<CreateControl>.Instance.getCreateInfoList();

        //背包
        m_Data.BackpackData = JsonUtility.ToJson(new Serialization<int, int>(ControlsBase<BackpackControl>.Instance.getDictBackpack()));
        // JsonUtility.ToJson always produces a non-empty string here. On the next ReadData these
        // values are therefore applied even when the dictionaries were empty.
        m_Data.FoodData = JsonUtility.ToJson(new Serialization<int, int>(ControlsBase<BackpackControl>.Instance.getDictFoodBackpack()));
        m_Data.PropData = JsonUtility.ToJson(new Serialization<int, int>(ControlsBase<BackpackControl>.Instance.getDictPropBackpack()));

        //抽卡数据
        m_Data.DrawCardData = new DrawCardInfo();
        // A new DrawCardInfo is built on each save, holding both reward dictionaries as JSON
        // strings.
        m_Data.DrawCardData.OnceDrawReward = JsonUtility.ToJson(new Serialization<int, int>(ControlsBase<DrawCardControl>.Instance.getOnceReward()));
        m_Data.DrawCardData.RewardList = JsonUtility.ToJson(new Serialization<int, int>(ControlsBase<DrawCardControl>.Instance.getRewardList()));

        //用户信息
        m_Data.UserData = ControlsBase<UserBaseInfoControl>.Instance.getUserData();

        //设置信息
        m_Data.SettingData = ControlsBase<SettingControl>.Instance.getData();

        //引导信息
        m_Data.GuideData = ControlsBase<GuideControl>.Instance.getData();

        string jsonData = JsonUtility.ToJson(m_Data);
        // The whole state is written under the same key that ReadData reads, replacing the
        // previous save.
        Util.Singleton<LocalDataManager>.Instance.setStringValue(LocalDataDefine.LOCAL_KEY_USER_SAVEDATA, JsonUtility.ToJson(m_Data));
    }


}
