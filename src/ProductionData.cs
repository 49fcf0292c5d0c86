/*
 * Plain table-row records for stats, quests, skills, card draws, speed-ups, outfits, talks, areas,
 * names, levels, skill generation, banish loss, shop, map expansion, language and guide tasks.
 * Each has public fields that LitJson's JsonMapper can fill by name and a ToString that builds a
 * log line with string.Format. No record validates or parses its values, and list-like data stays
 * in strings.
 */
using UnityEngine;
public class StatsDataDefine
{
	public int ID;
	public int Item_ID;
	public string Stats;
	public string StatsDescr;
    public override string ToString()
    {
		return string.Format("ID: {0},ID: {1}, Stats: {2}, StatsDescr: {3}",
										ID, Item_ID, Stats, StatsDescr);
    }
}

public class QuestDataDefine
{
	public int ID;
	public int Item_ID;
	public int QuestLength;
	public int QuestTimes ;
    public override string ToString()
    {
		return string.Format("ID: {0},ID: {1}, QuestLength: {2}, QuestTimes: {3}",
			ID, Item_ID, QuestLength, QuestTimes);
    }
}

public class SkillDataDefine
{
	/// <summary>
	/// SkillDataDefine keys on SkillID rather than ID, unlike the other records here.
	/// </summary>
	public int SkillID;
	public int Item_ID;
	public string SkillName;
	public int CurrentSkillLevel;
	public int ExpRequired ;
	public string Description;
	public int SkillData;
	public int SameSkill;
	/// <summary>
	/// SameSkill, GoodBad and Upgradable are int codes whose allowed values are not checked here.
	/// </summary>
	public int GoodBad;
	public int Upgradable;
    public override string ToString()
    {
		return string.Format("SkillID: {0},Item_ID: {1}, SkillName: {2}, CurrentSkillLevel: {3},ExpRequired: {4},Description: {5},SkillData: {6},SameSkill: {7},GoodBad: {8},Upgradable: {9}",
										SkillID, Item_ID, SkillName, CurrentSkillLevel, ExpRequired,Description,SkillData,SameSkill,GoodBad,Upgradable);
    }
}

public class DrawCardDefine
{
	public int ID;
	public int Item_ID;
	public string Item;
	/// <summary>
	/// Odds and Group are plain ints; this record neither normalizes nor checks them.
	/// </summary>
	public int Odds;
	public int Group;

    public override string ToString()
    {
		return string.Format("ID: {0},Item_ID: {1},Item: {2},Odds: {3},Group: {4}",
			ID, Item_ID, Item, Odds,Group );
    }
}

public class SpeedUpDefine
{
	public int ID ;
	public int Item_ID;
	public string ItemName ;
	/// <summary>
	/// SpeedUpTime, DiamondValue and AdSpeedUpOdds are ints, while GemPerSec is a double.
	/// </summary>
	public int SpeedUpTime;
	public int DiamondValue;
	public int AdSpeedUpOdds;
	public double GemPerSec;
	/// <summary>
	/// The double is formatted with the current culture, so the decimal separator in the output can
	/// vary.
	/// </summary>
	public override string ToString()
    {
		return string.Format("ID: {0},Item_ID: {1},ItemName: {2},SpeedUpTime: {3},DiamondValue: {4},AdSpeedUpOdds: {5},GemPerSec: {6}",
			ID, Item_ID, ItemName ,SpeedUpTime, DiamondValue,AdSpeedUpOdds,GemPerSec);
    }
}

public class NpcOutfitDefine
{
	public int ID;
	public int Item_ID;
	/// <summary>
	/// Type is an int code; Part_CN, Part and PartName are separate strings.
	/// </summary>
	public int Type;
	public string Part_CN ;
	public string Part ;
	public string PartName ;

    public override string ToString()
    {
		return string.Format("ID: {0},Item_ID: {1},Type: {2},Part: {3},PartName: {4}",
			ID, Item_ID, Type, Part,PartName);
    }
}

public class AdventurersTalks
{
	public int ID;
	public int Item_ID ;
	public string Talks ;
	public string Talks_CN ;
	public override string ToString()
	{
		return string.Format("ID: {0},Item_ID: {1},Talks: {2},Talks_CN: {3}",
			ID, Item_ID, Talks,Talks_CN);
	}
}

public class QuestAreaDefine
{
	public int ID;
	public int Item_ID;
	public string AreaName ;
	public string AreaDescription ;
	public override string ToString()
	{
		return string.Format("ID: {0},Item_ID: {1},AreaName: {2},AreaName: {3}",
			ID, Item_ID, AreaName,AreaDescription);
	}
}

public class AdventurerNameDefine
{
	public int ID;
	public int Item_ID;
	public string AdventurerName ;
	public string AdventurerNameCN ;
	public override string ToString()
	{
		return string.Format("ID: {0},Item_ID: {1},AdventurerName: {2}, AdventurerNameCN: {3}",
			ID, Item_ID, AdventurerName,AdventurerNameCN);
	}
}

public class QuestNameDefine
{
	public int ID;
	public int Item_ID ;
	public string QuestName ;
	public string QuestNameCN ;
	public override string ToString()
	{
		return string.Format("ID: {0},Item_ID: {1},QuestName: {2},QuestNameCN: {3}",
			ID, Item_ID, QuestName,QuestNameCN);
	}
}

public class PlayerLevelDefine
{
	public int ID;
	public int Item_ID;
	public int Level;
	/// <summary>
	/// ExpRequired is an int per Level row, and LevelupReward stays an unparsed string.
	/// </summary>
	public int ExpRequired;
	public string LevelupReward ;

    public override string ToString()
    {
		return string.Format("ID: {0},Item_ID: {1},Level: {2},ExpRequired: {3},LevelupReward: {4}",
			ID, Item_ID, Level, ExpRequired,LevelupReward);
    }
}

public class NpcLevelDefine
{
	public int ID;
	public int Item_ID;
	public int Level;
	public int ExpRequired;
	/// <summary>
	/// Adds ServeLimit to the same layout as PlayerLevelDefine.
	/// </summary>
	public int ServeLimit;
	public string LevelupReward ;
	
	public override string ToString()
	{
		return string.Format("ID: {0},Item_ID: {1},Level: {2},ExpRequired: {3},ServeLimit: {4},LevelupReward: {5}",
		                     ID, Item_ID, Level, ExpRequired,ServeLimit,LevelupReward);
	}
}

public class SkillGeneratorDefine
{
	public int ID;
	public int Item_ID;
	/// <summary>
	/// SkillNumber and SkillWeight are ints; nothing here sums or checks the weights.
	/// </summary>
	public int SkillNumber ;
	public int SkillWeight ;
	public override string ToString()
	{
		return string.Format("ID: {0},Item_ID: {1},SkillNumber: {2},SkillWeight: {3}",
			ID, Item_ID, SkillNumber,SkillWeight);
	}
}
public class BanishLossDefine
{
	public int ID;
	public int Item_ID;
	/// <summary>
	/// Same shape as SkillGeneratorDefine: an amount paired with an int weight.
	/// </summary>
	public int LossAmount ;
	public int LossWeight ;
	public override string ToString()
	{
		return string.Format("ID: {0},Item_ID: {1},LossAmount: {2},LossWeight: {3}",
			ID, Item_ID, LossAmount,LossWeight);
	}
}

public class ShopDataDefine
{
	public int ID;
	public int Item_ID;
	public int GemAmount ;
	public int ExtraGems ;
	public int Price ;
	/// <summary>
	/// Example: ID 1, Item_ID 2, GemAmount 100, ExtraGems 10 and Price 6 format as "ID: 1,Item_ID:
	/// 2,GemAmount: 100,ExtraGems: 10,Price: 6".
	/// </summary>
	public override string ToString()
	{
		return string.Format("ID: {0},Item_ID: {1},GemAmount: {2},ExtraGems: {3},Price: {4}",
			ID, Item_ID,GemAmount, ExtraGems,Price);
	}
}

public class MapExpandDataDefine
{
	public int ID;
	public int Item_ID;
	/// <summary>
	/// EnlargementTimes and EnlargementCost are ints with no range check.
	/// </summary>
	public int EnlargementTimes ;
	public int EnlargementCost ;
	
	public override string ToString()
	{
		return string.Format("ID: {0},Item_ID: {1},EnlargementTimes: {2},EnlargementCost: {3}",
			ID, Item_ID, EnlargementTimes,EnlargementCost);
	}
}

public class LanguageDataDefine
{
	public int ID;
	public int Item_ID;
	/// <summary>
	/// Language and Identifier are stored as given; no lookup happens in this record.
	/// </summary>
	public string Language ;
	public string Identifier ;
	
	public override string ToString()
	{
		return string.Format("ID: {0},Item_ID: {1},Language: {2},Identifier: {3}",
			ID, Item_ID,Language, Identifier);
	}
}

public class GuideDataDefine
{
	public int ID;
	public int Item_ID;
	/// <summary>
	/// Four task strings kept raw; TaskRequire and TaskReward are not parsed here.
	/// </summary>
	public string TaskContent ;
	public string TaskRequireText ;
	public string TaskRequire ;
	public string TaskReward ;
	
	public override string ToString()
	{
		return string.Format("ID: {0},Item_ID: {1},TaskContent: {2},TaskRequireText: {3},TaskRequire: {4},TaskReward: {5}",
			ID, Item_ID,TaskContent, TaskRequireText,TaskRequire,TaskReward);
	}
}
