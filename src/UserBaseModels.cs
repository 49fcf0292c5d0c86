/*
 * Holds the user's base state as plain get/set properties, with no validation or derived values.
 * Strings start empty and numbers at 0. The arrays and the four map ranges are created up front
 * with fixed sizes and values, so a reader gets null only if a setter stores null.
 */
using UnityEngine;

public class UserBaseModels : ModelsBase
{
    string m_UserId = string.Empty;
    string m_UserName = string.Empty;

    long m_Coins;
    long m_Diamond;
    long m_QuestAdSpeedUpTime;
    long m_CreateAdSpeedUpTime;
    int m_Exp;
    int m_Lv;
    /// <summary>
    /// Has six entries, all 0 at start. The setter can replace the array with one of a different
    /// length.
    /// </summary>
    int[] m_UserRecharge = new int[6];

    int m_CreateGuidNum = 0;
    int m_BackpackGuidNum = 0;

    #region 地图坐标
    /// <summary>
    /// The current and maximum ranges start equal: both row ranges are built from the pair (-9, 10)
    /// and both column ranges from (0, 19).
    /// </summary>
    GamePos m_MapRow = new GamePos(-9, 10);
    GamePos m_MapCol = new GamePos(0, 19);
    GamePos m_MaxMapRow = new GamePos(-9, 10);
    GamePos m_MaxMapCol = new GamePos(0, 19);
    #endregion

    #region 装备
    /// <summary>
    /// Both equipment arrays have eleven entries, so an index that is valid in one is valid in the
    /// other as long as neither array is replaced. The ints start at 0 and the vectors at
    /// Vector3.zero.
    /// </summary>
    int[] m_Outfit = new int[11];
    Vector3[] m_OutfitRGB = new Vector3[11];
    #endregion

    #region 智能 访问器
    public string UserId
    {
        get { return m_UserId; }
        set { m_UserId = value; }
    }

    public string UserName
    {
        get { return m_UserName; }
        set { m_UserName = value; }
    }

    public long Coins
    {
        get { return m_Coins; }
        set { m_Coins = value; }
    }

    public long Diamond
    {
        get { return m_Diamond; }
        set { m_Diamond = value; }
    }

    public long QuestAdSpeedUpTime
    {
        get { return m_QuestAdSpeedUpTime; }
        set { m_QuestAdSpeedUpTime = value; }
    }

    public long CreateAdSpeedUpTime
    {
        get { return m_CreateAdSpeedUpTime; }
        set { m_CreateAdSpeedUpTime = value; }
    }

    public int Exp
    {
        get { return m_Exp; }
        set { m_Exp = value; }
    }

    public int Lv
    {
        get { return m_Lv; }
        set { m_Lv = value; }
    }

    public int[] UserRecharge
    {
        get { return m_UserRecharge; }
        set { m_UserRecharge = value; }
    }
    
    /// <summary>
    /// CreateGridNum and BackpackGridNum read and write m_CreateGuidNum and m_BackpackGuidNum, so
    /// each property name differs from its field name by one letter.
    /// </summary>
    public int CreateGridNum
    {
        get { return m_CreateGuidNum; }
        set { m_CreateGuidNum = value; }
    }

    public int BackpackGridNum
    {
        get { return m_BackpackGuidNum; }
        set { m_BackpackGuidNum = value; }
    }

    #region  地图坐标 访问器
    public GamePos MapRow
    {
        get { return m_MapRow; }
        set { m_MapRow = value; }
    }

    public GamePos MapCol
    {
        get { return m_MapCol; }
        set { m_MapCol = value; }
    }

    public GamePos MaxMapRow
    {
        get { return m_MaxMapRow; }
        set { m_MaxMapRow = value; }
    }

    public GamePos MaxMapCol
    {
        get { return m_MaxMapCol; }
        set { m_MaxMapCol = value; }
    }
    #endregion
    //装备 访问器
    public int[] Outfit
    {
        get { return m_Outfit; }
        set { m_Outfit = value; }
    }

    public Vector3[] OutfitRGB
    {
        get { return m_OutfitRGB; }
        set { m_OutfitRGB = value; }
    }
    #endregion
}
