/*
 * Plain records for the duobao feature: goods listings, a delivery address, countdowns, join
 * entries, and lottery, win and exchange records. Ids are long, counts are int, and times are
 * strings except count_down_time. Three of the records embed a list of DuobaoJoinInfo.
 */
using UnityEngine;
using System.Collections.Generic;
public class DuobaoGoodsInfo
{
	public long duobao_no;
	public int shangpin_id;
	public int need_lottery;
	public int each_lottery;
	public int join_lottery;
	public int need_passengers;
	public int join_passengers;
	public int weizhi;
	public int letf_count;
	public string shangpin_name;
	public string create_timedatetime;
}

public class DuobaoAddress
{
    /// <summary>
    /// Holds personal contact data as plain strings.
    /// </summary>
    public string Name;
    public string Province;
    public string Address;
    public string Phone;
}

public class DuobaoCountdown
{
    public long duobao_no;
    public int shangpin_id;
    public long count_down_time;
    public string shangpin_name;
}

public class DuobaoJoinInfo
{
    public long win_no;
    public int join_lottery;
    public string join_time;
}

public class DuobaoJoiningInfo
{
    public long duobao_no;
    public int shangpin_id;   
    public int need_lottery;
    public int join_lottery;
    public int join_count;
    public string shangpin_name;
    /// <summary>
    /// The join-info list is null until assigned; no field initializer creates it.
    /// </summary>
    public List<DuobaoJoinInfo> v_shopping_mall_join_info_list;
}

public class DuobaoLotteryResult
{
    public long duobao_no;
    public int shangpin_id;
    public int need_lottery;
    public int join_count;
    /// <summary>
    /// is_win is an int, not a bool, and its values are not constrained here.
    /// </summary>
    public int is_win;
    public long win_no;
    public string shangpin_name;
    public string nick_name;
    public int win_join_count;
    public string award_results_time;
    public List<DuobaoJoinInfo> v_shopping_mall_join_info_list;
}

public class DuobaoWinRecord
{
    public long duobao_no;
    public int shangpin_id;
    public int need_lottery;
    public int join_count;
    /// <summary>
    /// is_deliver_goods is likewise an int with no constraint here.
    /// </summary>
    public int is_deliver_goods;
    public long win_no;
    public string shangpin_name;
    public string award_results_time;
    public List<DuobaoJoinInfo> v_shopping_mall_join_info_list;
}

public class DuobaoExchangeRecord
{
    public long duobao_no;
    public int shangpin_id;
    public int need_lottery;
    public int is_deliver_goods;
    public string shangpin_name;
    public string award_results_time;
}
