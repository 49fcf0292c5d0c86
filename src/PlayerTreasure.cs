/// <summary>
/// 用来储存玩家钱包信息
/// </summary>
using UnityEngine;

public class PlayerTreasure
{

	public PlayerTreasure(int userID,long gold)
	{
		this.userId = userID;
		this.gold = gold;
		this.nDeltaGold = 0;
    }
    //一次构造
    public PlayerTreasure(int userID, long gold, int ndeltaGold)
    {
        this.userId = userID;
        this.gold = gold;
        this.nDeltaGold = ndeltaGold;
    }

	int userId;
	long gold;
	long nDeltaGold;
    int nYuanBao;

	public long totalGold
	{
		// The total is base gold plus the accumulated delta, so changing the delta leaves gold
		// itself untouched.
		get{return gold+nDeltaGold;}
    }

	/// <summary>
	/// Always returns true after adding to the delta; gold stays fixed.
	/// </summary>
	public bool ChangeDeltaGold(int ndeltaGold)
	{
		this.nDeltaGold += ndeltaGold;
		return true;
	}
	/// <summary>
	/// 获取金币信息
	/// </summary>
	/// <returns>The delta gold.</returns>
	public long GetDeltaGold()
	{ 
		return this.nDeltaGold;
	}
	public void SetGold(long gold,int ndeltaGold)
	{
		this.gold = gold;
		this.nDeltaGold = ndeltaGold;
	}

	public void SetGold(long gold)
	{
		this.gold = gold;
	}
    /// <summary>
    /// 从totalgold获取
    /// </summary>
    /// <param name="gold"></param>
    public void AddGoldByTotal(long gold)
    {
		// Puts the whole gap into the delta: gold 100, delta 20 and target 150 give a gap of 30, a
		// delta of 50 and a total of 150.
		long ngap = (gold - (this.gold + nDeltaGold));
		nDeltaGold += ngap;
    }

}
