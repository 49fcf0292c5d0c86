/*
 * Holds the player's base profile in a UserBaseModels instance created by Init, with a getter and
 * setter for each field. getUserData copies every field into a new UserInfo and setUserData writes
 * one back, so both need Init to have run. addCoins and addDiamond apply signed changes and refuse
 * any that would make the balance negative. addExp adds experience, raises the level by at most
 * one per call, shows a reward dialog, refreshes the game view and saves.
 */
using System;
using Engine;
using UnityEngine;
using Util;
using UnityEngine.UI;

public class UserBaseInfoControl : ControlsBase<UserBaseInfoControl>
{
    private UserBaseModels m_UserBase;

    private bool m_IsInit;

    public UserBaseInfoControl()
    { }

    public void Init()
    {
        if (!m_IsInit)
        {
            m_IsInit = true;
            m_UserBase = new UserBaseModels();
            InitEventListener();
        }
    }

    public void InitEventListener()
    {
        
    }

    public void RemoveEventListener()
    {
        
    }


    /// <summary>
    /// Builds a fresh UserInfo. The int and Vector3 arrays are assigned by reference, so the
    /// snapshot shares those array instances with the model.
    /// </summary>
    public UserInfo getUserData()
    {
        return new UserInfo
               {
                   UserId = getUserId(),
                   UserName = getName(),
                   Gold = getCoins(),
                   Diamond = getDiamond(),
                   Lv = getLv(),
                   Exp = getExp(),
                   MapRow = getMapRow(),
                   MapCol = getMapCol(),
                   MaxMapRow = getMaxMapRow(),
                   MaxMapCol = getMaxMapCol(),
                   CreateGuidNum = getCreateGridNum(),
                   BackpackGuidNum = getBackpackGridNum(),
                   Outfit = getOutfit(),
                   OutfitRgb = getOutfitRGB(),
                   Recharge = getUserRecharge(),
                   QuestAdSpeedUpTime = getQuestAdSpeedUpTime(),
                   CreateAdSpeedUpTime = getCreateAdSpeedUpTime(),
               };
    }

    /// <summary>
    /// Field names differ between UserInfo and the model: Gold maps to coins, and BackpackGuidNum
    /// and CreateGuidNum map to the grid counts. Values are stored directly, without the range
    /// check, event or view refresh that addCoins and addDiamond perform.
    /// </summary>
    public void setUserData(UserInfo info)
    {
        setUserId(info.UserId);
        setName(info.UserName);
        setCoins(info.Gold);
        setDiamond(info.Diamond);
        setLv(info.Lv);
        setExp(info.Exp);
        setBackpackGridNum(info.BackpackGuidNum);
        setCreateGridNum(info.CreateGuidNum);
        setMapRow(info.MapRow);
        setMapCol(info.MapCol);
        setMaxMapRow(info.MaxMapRow);
        setMaxMapCol(info.MaxMapCol);
        setOutfit(info.Outfit);
        setOutfitRGB(info.OutfitRgb);
        setUserRecharge(info.Recharge);
        setQuestAdSpeedUpTime(info.QuestAdSpeedUpTime);
        setCreateAdSpeedUpTime(info.CreateAdSpeedUpTime);
        
    }

    /// <summary>
    /// 用户名
    /// </summary>
    public void setName(string name)
    {
        m_UserBase.UserName = name;
    }

    public string getName()
    {
        return m_UserBase.UserName;
    }

    /// <summary>
    /// 用户ID
    /// </summary>
    public void setUserId(string id)
    {
        m_UserBase.UserId = id;
    }

    public string getUserId()
    {
        return m_UserBase.UserId;
    }

    /// <summary>
    /// 金币
    /// </summary>
    public bool addCoins(long num)
    {
        if (num < 0)
        {
            if (m_UserBase.Coins + num >= 0)
            {
                ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceCoin", num);
                m_UserBase.Coins += num;
                ViewBase<GameView>.Instance.RefreshView();
                return true;
            }
            else
            {
                // The tip text means there are not enough coins.
                ControlsBase<PopDialogControl>.Instance.popTipsDialog("金币不足", null, null);
                return false;
            }
        }
        else
        {
            ControlsBase<StatisticControl>.Instance.CustomEvent("AddCoin", num);
            m_UserBase.Coins += num;
            ViewBase<GameView>.Instance.RefreshView();
            return true;
        }     
    }

    /// <summary>
    /// Bypasses the non-negative check, the analytics event and the view refresh that addCoins
    /// performs.
    /// </summary>
    public void setCoins(long num)
    {
        m_UserBase.Coins = num;
    }

    public long getCoins()
    {
        return m_UserBase.Coins;
    }

    /// <summary>
    /// 钻石
    /// </summary>
    public bool addDiamond(long num)
    {
        if (num < 0)
        {
            if (m_UserBase.Diamond + num >= 0)
            {
                ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceDiamond", num);
                m_UserBase.Diamond += num;
                ViewBase<GameView>.Instance.RefreshView();
                return true;
            }
            else
            {
                // The tip text means there are not enough diamonds.
                ControlsBase<PopDialogControl>.Instance.popTipsDialog("钻石不足", null, null);
                return false;
            }
        }
        else
        {
            ControlsBase<StatisticControl>.Instance.CustomEvent("AddDiamond", num);
            m_UserBase.Diamond += num;
            ViewBase<GameView>.Instance.RefreshView();
            return true;
        }
    }

    public void setDiamond(long num)
    {
        m_UserBase.Diamond = num;
    }

    public long getDiamond()
    {
        return m_UserBase.Diamond;
    }

    /// <summary>
    /// 建造加速剩余时间
    /// </summary>
    public void setCreateAdSpeedUpTime(long time)
    {
        m_UserBase.CreateAdSpeedUpTime = time;
    }

    public long getCreateAdSpeedUpTime()
    {
        return m_UserBase.CreateAdSpeedUpTime;
    }

    /// <summary>
    /// 任务加速剩余时间
    /// </summary>
    public void setQuestAdSpeedUpTime(long time)
    {
        m_UserBase.QuestAdSpeedUpTime = time;
    }

    public long getQuestAdSpeedUpTime()
    {
        return m_UserBase.QuestAdSpeedUpTime;
    }

    /// <summary>
    /// 经验,等级
    /// </summary>
    public void addExp(int num)
    {
        m_UserBase.Exp += num;
        foreach (var item in FileDataManager.Instance.m_DictPlayerLvData)
        {
            if (m_UserBase.Lv + 1 == item.Value.Level)
            {
                if (m_UserBase.Exp >= item.Value.ExpRequired)
                {
                    m_UserBase.Exp -= item.Value.ExpRequired;
                    m_UserBase.Lv += 1;
                    // Rewards are '|'-separated item strings, and each one becomes an icon and
                    // count cell in the dialog.
                    string[] itemList = item.Value.LevelupReward.Split('|');
                    if (null == itemList || itemList.Length <= 0)
                        return;

                    // Child RectTransforms are matched by name: content gets the message text,
                    // sure gets the claim handler, and layout receives one item cell per reward
                    // string.
                    GameObject go = ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Public/Reward");
                    RectTransform[] rectArray = go.GetComponentsInChildren<RectTransform>();
                    foreach (RectTransform rect in rectArray)
                    {
                        if (rect.name == "content")
                            rect.GetComponent<Text>().text = "你升级了,恭喜你获得以下物品";

                        if (rect.name == "sure")
                        {
                            // The reward is granted only when the confirm button is clicked, not
                            // at level-up. The lambda captures the level entry, so it grants that
                            // entry's full LevelupReward string.
                            rect.GetComponent<Button>().onClick.AddListener(delegate
                                {
                                    ControlsBase<ItemControls>.Instance.getItems(item.Value.LevelupReward);
                                }
                            );
                        }

                        if (rect.name == "layout")
                        {
                            foreach (string str in itemList)
                            {
                                GameObject qm = UnityEngine.Object.Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Quest/Materials_Item"));
                                qm.transform.SetParent(rect.transform, false);
                                RectTransform[] childrenRect = qm.GetComponentsInChildren<RectTransform>();
                                foreach (RectTransform childRect in childrenRect)
                                {
                                    switch (childRect.name)
                                    {
                                        case "icon":
                                            // The icon path is looked up from the raw reward
                                            // string.
                                            childRect.GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>(ControlsBase<ItemControls>.Instance.getItemIconStr(str));
                                            break;
                                        case "num":
                                            ItemStruct[] itemStruct = ControlsBase<ItemControls>.Instance.getItemInfos(str);
                                            // Shows the count of the first ItemStruct parsed from
                                            // this reward string.
                                            childRect.GetComponent<Text>().text = "x" + itemStruct[0].nums;
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }                    
                }
                // Stops after the next-level entry whether or not the level-up happened, which
                // limits each call to at most one level.
                break;
            }
        }
        // The view refresh and save run after the scan even when no level was gained.
        ViewBase<GameView>.Instance.RefreshView();
        SaveDataManager.Instance.SaveDate();
    }

    public void setExp(int num)
    {
        m_UserBase.Exp = num;
    }

    public int getExp()
    {
        return m_UserBase.Exp;
    }

    /// <summary>
    /// Sets the level directly, without touching Exp or granting rewards.
    /// </summary>
    public void setLv(int lv)
    {
        m_UserBase.Lv = lv;
    }

    public int getLv()
    {
        return m_UserBase.Lv;
    }

    //充值ID，累积充值
    public void setUserRecharge(int[] recharge)
    {
        // Stores the caller's array reference, so later changes to that array are visible through
        // getUserRecharge.
        m_UserBase.UserRecharge = recharge;
    }

    public int[] getUserRecharge()
    {
        return m_UserBase.UserRecharge;
    }

    /// <summary>
    /// 建造背包大小
    /// </summary>
    public void setCreateGridNum(int num)
    {
        m_UserBase.CreateGridNum = num;
    }

    public int getCreateGridNum()
    {
        return m_UserBase.CreateGridNum;
    }

    /// <summary>
    /// 仓库背包大小
    /// </summary>
    public void setBackpackGridNum(int num)
    {
        m_UserBase.BackpackGridNum = num;
    }

    public int getBackpackGridNum()
    {
        return m_UserBase.BackpackGridNum;
    }

    /// <summary>
    /// 地图大小
    /// </summary>
    public void setMapRow(GamePos row)
    {
        // Replaces the stored value directly; nothing here compares it with the max row set
        // through setMaxMapRow.
        m_UserBase.MapRow = row;
    }

    public GamePos getMapRow()
    {
        return m_UserBase.MapRow;
    }

    public void setMapCol(GamePos col)
    {
        m_UserBase.MapCol = col;
    }

    public GamePos getMapCol()
    {
        return m_UserBase.MapCol;
    }

    public void setMaxMapRow(GamePos row)
    {
        m_UserBase.MaxMapRow = row;
    }

    public GamePos getMaxMapRow()
    {
        return m_UserBase.MaxMapRow;
    }

    public void setMaxMapCol(GamePos col)
    {
        m_UserBase.MaxMapCol = col;
    }

    public GamePos getMaxMapCol()
    {
        return m_UserBase.MaxMapCol;
    }

    public void setOutfit(int[] outfit)
    {
        // Stores the caller's array reference rather than a copy.
        m_UserBase.Outfit = outfit;
    }

    public int[] getOutfit()
    {
        return m_UserBase.Outfit;
    }

    public void setOutfitRGB(Vector3[] rgb)
    {
        m_UserBase.OutfitRGB = rgb;
    }

    public Vector3[] getOutfitRGB()
    {
        return m_UserBase.OutfitRGB;
    }
}
