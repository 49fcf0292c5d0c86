/// <summary>
/// 玩家 所装备的炮台信息
/// </summary>

using UnityEngine;

/// <summary>
/// Holds the current and previous equipment. Nothing here keeps the last* fields in step with the
/// current ones.
/// </summary>
public class UserWeaponInfo
{
    /// <summary>
    /// 玩家id
    /// </summary>
    public int userID;
    /// <summary>
    /// 炮台类型 1 2 3 4
    /// </summary>
    public int weaponType;
    /// <summary>
    /// 炮台等级
    /// </summary>
    public int weaponLv;
    /// <summary>
    /// 炮台在背包物品的id
    /// </summary>
    public int weaponID;

    /// <summary>
    /// 上一次的炮台类型
    /// </summary>
    public int lastWeaponType;
    /// <summary>
    /// 上一次的炮台ID
    /// </summary>
    public int lastWeaponID;

}
