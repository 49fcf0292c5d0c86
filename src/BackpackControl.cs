/*
 * Process-wide holder for three item count tables: materials, food and potions. Each table maps an
 * item id to a count and sits inside one model object that Init creates once. Every add method
 * merges a signed amount into its table, creating the entry when absent, and then asks the save
 * manager to persist, so each call saves. Material and food changes also send a statistics event.
 * CheckBackpackSpace compares new material kinds against free grid slots, and
 * RefreshBackpackProgressView forwards to whatever view handler is attached.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;



//背包管理器  全局
public class BackpackControl : ControlsBase<BackpackControl>
{
    /// <summary>
    /// Stays null until Init runs, so every getter, setter and add method needs Init called first.
    /// </summary>
    private BackpackModel m_BackpackInfo;


    public delegate void RefreshBackpack();
    /// <summary>
    /// Handler set from outside; RefreshBackpackProgressView calls it only when one is attached.
    /// </summary>
    public RefreshBackpack RefreshBackpackView;
    private bool m_IsInit;

    public BackpackControl()
    {
    }

    /// <summary>
    /// Guarded by m_IsInit so repeated calls keep the same model instead of replacing its tables.
    /// </summary>
    public void Init()
    {
        if (!m_IsInit)
        {
            m_IsInit = true;
            m_BackpackInfo = new BackpackModel();
            InitEventListener();
        }
    }

    public void InitEventListener()
    {
    }
    public void RemoveEventListener()
    {
    }

    private void onGetBackpackInfo(object data)
    {
    }

    public Dictionary<int, int> getDictBackpack()
    {
        return m_BackpackInfo.DictBackpackInfo;
    }

    public void setBackpackInfoList(Dictionary<int, int> dict)
    {
        m_BackpackInfo.DictBackpackInfo = dict;
    }
    /// <summary>
    /// num is signed: positive adds and negative removes, and the count may drop to zero or below
    /// while the entry stays in the table.
    /// </summary>
    public void addBackpackItem(int key, int num)
    {
        // Only ids below 20000 are reported, and zero counts as a reduction; for example, key 1005
        // with -3 sends ReduceMaterial_1005.
        if (key < 20000)
        {
            if (num > 0)
                ControlsBase<StatisticControl>.Instance.CustomEvent("AddMaterial_"+key, num);
            else
                ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceMaterial_" + key, num);
        }
        if (!m_BackpackInfo.DictBackpackInfo.ContainsKey(key))
        {
            m_BackpackInfo.DictBackpackInfo.Add(key, num);
        }
        else
            m_BackpackInfo.DictBackpackInfo[key] += num;
        //保存
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
    }
    //建立背包空间不够提示
    public bool CheckBackpackSpace(Dictionary<int, int> list)
    {
        // Counts ids that take no slot yet: no entry at all, or an entry whose count is zero.
        int nKindsCpount = 0;
        int nSpaceCount = 0;
        int nUsedCount = 0;
        //计算制作需要的材料总数
        foreach (KeyValuePair<int, int> kv in list)
        {
             // Only the kinds in the list matter here; the amounts in its values are not read.
             if (!ControlsBase<BackpackControl>.Instance.getDictBackpack().ContainsKey(kv.Key) || ControlsBase<BackpackControl>.Instance.getDictBackpack()[kv.Key] <= 0)
             {
                 nKindsCpount++;
            }
        }
        //计算背包使用了多少空间
        foreach (KeyValuePair<int, int> kv in ControlsBase<BackpackControl>.Instance.getDictBackpack())
        {
            // Entries at zero or below stay in the dictionary but take no slot.
            if (kv.Value > 0)
            {
                nUsedCount++;
            }
       }
        //计算背包剩余空间
        nSpaceCount = ControlsBase<UserBaseInfoControl>.Instance.getBackpackGridNum() - nUsedCount;
        // For example, 20 slots with 18 used leave 2, and 3 new kinds fail with a popup asking for 1.
        if (nSpaceCount - nKindsCpount < 0)
        {
            ControlsBase<PopDialogControl>.Instance.popTipsDialog("背包空位不足,请清理" + (nKindsCpount - nSpaceCount) + "个空位",null,null);
            return false;
        }

        return true;
    }

	//食物背包存储 start-------------------------------
	public Dictionary<int, int> getDictFoodBackpack()
	{
		return m_BackpackInfo.DictFoodInfo;
	}
	public void setDictFoodBackpack(Dictionary<int, int> dict)
	{
		m_BackpackInfo.DictFoodInfo = dict;
	}
	

	public void addFoodItem(int key, int num)
	{
        if (num > 0)
            ControlsBase<StatisticControl>.Instance.CustomEvent("AddFood_" + key, num);
        else
            ControlsBase<StatisticControl>.Instance.CustomEvent("reduceFood_" + key, num);
		if (!m_BackpackInfo.DictFoodInfo.ContainsKey(key))
		{
			m_BackpackInfo.DictFoodInfo.Add(key, num);
		}
		else
			m_BackpackInfo.DictFoodInfo[key] += num;
		//保存
		Util.Singleton<SaveDataManager>.Instance.SaveDate ();
	}
	//食物背包存储 END-------------------------------

    //药剂背包 START-------------------------------
    public Dictionary<int, int> getDictPropBackpack()
    {
        return m_BackpackInfo.DictPropInfo;
    }
    public void setDictPropBackpack(Dictionary<int, int> dict)
    {
        m_BackpackInfo.DictPropInfo = dict;
    }


    /// <summary>
    /// Same merge and save as the other two tables, but without a statistics event.
    /// </summary>
    public void addPropItem(int key, int num)
    {
        if (!m_BackpackInfo.DictPropInfo.ContainsKey(key))
        {
            m_BackpackInfo.DictPropInfo.Add(key, num);
        }
        else
            m_BackpackInfo.DictPropInfo[key] += num;
        //保存
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
    }
    //药剂背包 END-------------------------------

    public void RefreshBackpackProgressView()
    {
        if (RefreshBackpackView != null)
        {
            RefreshBackpackView();
        }
    }


}
