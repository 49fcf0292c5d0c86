/// <summary>
/// 技能编号，与技能表 SameSkill 一列相同。Quest code also reads skills 4 and 5 (more weight for
/// herbs and for other materials), 7 (double rolls), 8 (shorter trips) and 11 (longer trips) by
/// number.
/// </summary>
public enum SkillBasicData
{
    Kill = 1,
    Worth = 2,
    Run = 3,
    Searcher = 6,
    Sleep = 9,
    Appetite = 10,
    Mention = 12,
    Horizon = 13,
    Hurry = 14,
    Carry = 15,
}
