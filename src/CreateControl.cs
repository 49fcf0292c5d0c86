/*
 * Keeps the list of created entries and the entry being edited in a model that Init builds once,
 * plus a separate id-to-object lookup of CreateItem instances. AddCreate reads the entry's
 * material list as JSON and charges each cost as a negative amount, whether diamonds, coins or
 * backpack materials, and only then appends the entry. m_CreateTag tracks the next id after the
 * loaded list, and RefreshCreateProgressView calls an attached view handler.
 */
using DG.Tweening;
using UnityEngine;
using System;
using System.Collections.Generic;



public class CreateControl : ControlsBase<CreateControl>
{
    private CreateModel m_CreateInfo;
    /// <summary>
    /// The next tag follows the highest entry id in the list and never goes down. An empty list leaves
    /// this starting value unchanged.
    /// </summary>
    public int m_CreateTag = 100000000;

    public Dictionary<int, CreateItem> m_dictCreateObj = new Dictionary<int, CreateItem>();
    /// <summary>
    /// Inserts or overwrites, so a repeated id keeps only the latest item.
    /// </summary>
    public void AddCreateObj(int createId,CreateItem create)
    {
        if(!m_dictCreateObj.ContainsKey(createId))
        {
            m_dictCreateObj.Add(createId, create);
        }else
        {
            m_dictCreateObj[createId] = create;

        }
        
    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing.
    /// </summary>
    public CreateItem GetCreateObj(int createId)
    {
        if (!m_dictCreateObj.ContainsKey(createId))
        {
            return null;
        }
        return m_dictCreateObj[createId];
    }

    /// <summary>
    /// Builds a new list on each call, in the dictionary's enumeration order.
    /// </summary>
    public List<CreateItem> GetAllCreateObj()
    {
        List<CreateItem> list = new List<CreateItem>();
        foreach(KeyValuePair<int,CreateItem> kv in m_dictCreateObj)
        {
            list.Add(kv.Value);
        }
        return list;
    }

    public delegate void RefreshCreate();
    public RefreshCreate RefreshCreateView;
    private bool m_IsInit;


    public void Init()
    {
        if (!m_IsInit)
        {
            m_IsInit = true;
            m_CreateInfo = new CreateModel();
            InitEventListener();
        }
    }
    
    public void InitEventListener()
    {
    }
    public void RemoveEventListener()
    {
    }

    private void onGetCreateInfo(object data)
    {
    }

	public List<CreateInfo> getCreateInfoList()
	{
		return m_CreateInfo.CreateInfoList;
	}
    public void setCreateInfoList(List<CreateInfo> list)
    {
        m_CreateInfo.CreateInfoList = list;
        foreach (CreateInfo info in m_CreateInfo.CreateInfoList)
        {
            // Example: ids 5 and 100000003 give a tag of 100000004, while ids all below 100000000
            // keep the starting value.
            m_CreateTag = Mathf.Max(m_CreateTag, info.Id + 1);
        }
        
    }
    public void AddCreate(CreateInfo create)
    {
        // Parses MaterialList through the Serialization wrapper; each backpack material deduction
        // saves on its own inside addBackpackItem.
        Dictionary<int, int> materialDict = JsonUtility.FromJson<Serialization<int, int>>(create.MaterialList).ToDictionary();
        foreach(KeyValuePair<int,int> kv in materialDict)
        {
            if (kv.Key == 280001)//钻石
            {
                ControlsBase<UserBaseInfoControl>.Instance.addDiamond(-kv.Value);
            }else if(kv.Key == 280002)//金币
            {
                ControlsBase<UserBaseInfoControl>.Instance.addCoins(-kv.Value);
            }else//材料b背包
            {
                ControlsBase<BackpackControl>.Instance.addBackpackItem(kv.Key, -kv.Value);
            }
            
        }
        m_CreateInfo.CreateInfoList.Add(create);
    }

	//图纸DetailInfo
	public CreateInfo getEditCreateInfo()
	{
		return m_CreateInfo.CreateInfo;
	}
    public void setEditCreateInfo(CreateInfo info)
    {
        m_CreateInfo.CreateInfo = info;
    }


    public void RefreshCreateProgressView()
    {
        if (RefreshCreateView != null)
        {
            RefreshCreateView();
        }
    }


	
}
