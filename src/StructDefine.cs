/*
 * Serializable data shapes for game state: a grid position, an RGB triple, the player, card draws,
 * furniture, quests, crafting, NPCs, settings, guide state and a save wrapper.
 * [System.Serializable] lets Unity's serializer and JsonUtility handle their public fields. None
 * has behavior beyond constructors and field initializers. Data that the models keep as
 * dictionaries appears here as strings, as in DrawCardInfo and GuideInfo.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GamePos
{
    public int x;
    public int y;
    public GamePos()
    {
        x = 0;
        y = 0;
    }

    public GamePos(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}

[System.Serializable]
public class OutfitRGB
{
    /// <summary>
    /// The only constructor overwrites these 1f initializers, so a new instance takes the passed
    /// values.
    /// </summary>
    public float r = 1f;
    public float g = 1f;
    public float b = 1f;

    public OutfitRGB(float r, float g, float b)
    {
        this.r = r;
        this.g = g;
        this.b = b;
    }
}

//玩家信息
[System.Serializable]
public class UserInfo
{
	public string UserId ;
    public string UserName;             
    public long Gold;
    public long Diamond;
    public int Lv;                  
    public int Exp;
    /// <summary>
    /// The Recharge, Outfit and OutfitRgb arrays are null until assigned; OutfitRgb uses a Vector3
    /// per entry rather than OutfitRGB.
    /// </summary>
    public int[] Recharge;
    public GamePos MapRow;
    public GamePos MapCol;
    public GamePos MaxMapRow;
    public GamePos MaxMapCol;
    public int BackpackGuidNum;     
    public int CreateGuidNum;
    public int[] Outfit;                 
    public Vector3[] OutfitRgb;           
    public long QuestAdSpeedUpTime;
    public long CreateAdSpeedUpTime;

}
[System.Serializable]
public class DrawCardInfo
{
    public string OnceDrawReward;
    public string RewardList;
}


[System.Serializable]
public class FurnitureInfo
{
    public int id = 0;                                     //家具Id
    public int toward = 0;                                  //家具朝向0、1、2、3
    public int type = 0;
    public int location = 0;                              //家具位置
    public int isRug = 0;                                 //是否是地毯

    public int canPlace = 0;                              //能否放置
    public int haveDesktop = 0;                               //是否有桌面
    public int fatherId = 0;                                 //放在了哪个家具上面
    public bool inScene = false;                               //是否放在了场景里
    public bool isComplete = false;                             //制作是否完成
    /// <summary>
    /// pos is a Vector2 struct, so each instance holds its own copy.
    /// </summary>
    public Vector2 pos = new Vector2(0, 0);                //家具位置
}


[System.Serializable]
public class QuestInfo
{
    public int Id = 0;
    public int NpcId = 0;
    /// <summary>
    /// Time is a float here, while CreateInfo.Time is an int.
    /// </summary>
    public float Time;
    public int Times = 0;
    public long StartTime = 0;
    public int Area = 0;
    public string QuestName;
    public string QuestContent;
    public bool isComplete = false;
    /// <summary>
    /// AccelerateTime is an int while StartTime is a long, in both QuestInfo and CreateInfo.
    /// </summary>
    public int AccelerateTime = 0;
    public string RewardList;
}

[System.Serializable]
public class CreateInfo
{
    public int Id = 0;
    public int Type = 0;
    public int Location = 0;
    public int num = 0;
    public int Time = 0;
    public long StartTime = 0;
    public bool isComplete = false;
    public bool isHave = false;
    public int AccelerateTime = 0;
    public string MaterialList;
}


[System.Serializable]
public class NpcInfo
{
    public int Id;
    public string Name;
    public int Lv;                      //冒险者等级
    public bool isQuest = false;            //是否探险中
    public bool isInScene = false;          //是否在场景中
    public long RecoveryStartTime = 0;      //恢复开始时间
    public long EatStartTime = 0;           //咀嚼开始时间
    /// <summary>
    /// Exp and the energy, combat and speed stats are floats, while Lv stays an int.
    /// </summary>
    public float Exp;                   //经验
    public float InitMaxEnergy;         //初始果腹度
    public float Energy;               //当前果腹度
    public float EnergyInitGrowth;     //果腹度初始成长率
    public float InitCombat;     //初始战斗力  
    public float CombatInitGrowth; //战斗力初始成长率
    public float InitSpeed;     //初始速度
    public float SpeedInitGrowth; //速度初始成长率
    public string Skill;   //技能
    public string SkillExp;       //冒险者对应技能累计经验
    public int[] Outfit;           //装备穿戴情况 
    public Vector3[] OutfitRgb;
    public Vector2 Pos; //位置
    /// <summary>
    /// chatList is null until assigned; no initializer creates it.
    /// </summary>
    public List<int> chatList;

}



[System.Serializable]
public class SettingInfo
{
    public bool MusicState;
    public bool SoundState;
    public int ReNameCount;
    /// <summary>
    /// Schedules are kept as single strings; nothing here parses them.
    /// </summary>
    public string MaterialSchedules;
    public string CreateSchedule;
}

[System.Serializable]
public class GuideInfo
{
    public int GuideId;         //不本地化存储
    public string GuideRecord;  //不本地化存储
}


[System.Serializable]
public class SaveData
{
    public string content;
    public long data;
}
