/*
 * Plain records for guild features: a member, a guild, a guild present, a help entry and a ranking
 * entry. HelpQuickenInfo and RankInfo embed a MemberInfo reference that stays null until assigned,
 * and GuildInfo.Activity is likewise an unset list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MemberInfo {

	public string Id ;
	public string Name ;
	public string HeadIcon ;
	public int Lv ;
}

public class GuildInfo {
	public string Id ;
	public string Name ;
	public string Badge ;
	public int Lv ;
	public int PeopleNum ;
	public string PresidentId ;
	public string PresidentName ;
	public List<string> Activity ;
	public string Notice ;
	public int LvLimit ;
	public int JoinType ;
}

public class GuildPresent {
	public string Id ;
	public int Type ;
	public int Countdown ;
}

public class HelpQuickenInfo {
	public MemberInfo Member ;
	public int Schedule ;
	public string QuestId ;
}

public class RankInfo {
	public int Season ;
	public MemberInfo Member ;
	public int VoteNum ;
	public int Ranking ;
}
