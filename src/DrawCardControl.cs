/*
 * Rolls recruitment rewards from a weighted odds table loaded from configuration. The result is
 * stored as either a single-draw or a multi-draw reward dictionary, both kept in a model that Init
 * creates once. Each draw picks an item by weight and adds it to an id-to-count dictionary. Id
 * 150001 is instead stored under 150001 plus the draw index. The tenth draw adds key 150010 when
 * no earlier key reached 150001.
 */
using DG.Tweening;
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 有限制的管理器
/// </summary>

//招募管理器  全局
public class DrawCardControl : ControlsBase<DrawCardControl>
{
    private DrawCardModel m_DrawCardInfo;
    private bool m_IsInit;


    public DrawCardControl()
    {
    }

    public void Init()
    {
        if (!m_IsInit)
        {
            m_IsInit = true;
            m_DrawCardInfo = new DrawCardModel();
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

    /// <summary>
    /// Returns the dictionary it stores: count 1 goes to the single-draw slot, and any other count,
    /// including zero, goes to the multi-draw slot.
    /// </summary>
    public Dictionary<int,int> randomRewards(int count)
    {
        List<DrawCardDefine> odds = Util.Singleton<ConfigDataManager>.Instance.LoadJson<DrawCardDefine>("RecruitmentOdds");
        int allOdds = 0;
        int[] oddsList = new int[odds.Count];
        for (int i = 0; i < odds.Count; i++)
        {
            // oddsList holds running totals; for example, weights 50, 30 and 20 give 50, 80 and
            // 100, so a roll of 65 lands on the second entry.
            oddsList[i] = allOdds + odds[i].Odds;
            allOdds += odds[i].Odds;
        }

        Dictionary<int, int> rewards = new Dictionary<int, int>();
        for (int i = 0; i < count; i++)
        {
            // Index 9 is the tenth draw, reached only when count is at least 10.
            if (i == 9)
            {
                bool falg = false;
                foreach (KeyValuePair<int,int> kv in rewards)
                {
                    // Any earlier key of 150001 or higher counts, whether it came from the 150001
                    // rule or from another high id.
                    if(kv.Key >= 150001)
                    {
                        falg = true;
                        break;
                    }
                }
                //是否已经有抽卡抽出来的
                if (falg)
                {
                    // Range excludes allOdds, so the roll is 0 to allOdds-1. The first entry whose
                    // running total exceeds the roll wins. An empty table adds nothing.
                    int randomOdd = UnityEngine.Random.Range(0, allOdds);
                    int randomId = 0;
                    for (int j = 0; j < oddsList.Length; j++)
                    {
                        if (randomOdd < oddsList[j])
                        {
                            randomId = odds[j].Item_ID;
                            if (randomId == 150001)//已经有该材料该处理
                            {
                                // Adding the draw index gives each such draw its own key, with a
                                // count of 1.
                                rewards.Add(randomId + i, 1);
                            }
                            else
                            {
                                if (rewards.ContainsKey(randomId))
                                {
                                    rewards[randomId] = rewards[randomId]+1;
                                }
                                else
                                    rewards.Add(randomId, 1);
                            }
                            break;
                        }
                    }
                }
                else
                    rewards.Add(150001 + i, 1);

            }
            else {
                // Same weighted pick as above, used for every draw except the tenth.
                int randomOdd = UnityEngine.Random.Range(0, allOdds);
                int randomId = 0;
                for (int j = 0; j < oddsList.Length; j++)
                {
                    if (randomOdd < oddsList[j])
                    {
                        randomId = odds[j].Item_ID;
                        if (randomId == 150001)//已经有该材料该处理
                        {
                            rewards.Add(randomId + i, 1);
                        }
                        else
                        {
                            if (rewards.ContainsKey(randomId))
                            {
                                rewards[randomId] = rewards[randomId] + 1;
                            }
                            else
                                rewards.Add(randomId, 1);
                        }
                        break;
                    }
                }
            }
        }

        if (count == 1)
            setOnceReward(rewards);
        else
            setRewardList(rewards);

        return rewards;
    }
    //单抽 start---------------------
    public Dictionary<int, int> getOnceReward()
    {
        return m_DrawCardInfo.DictOnceDrawReward;
    }

    public void setOnceReward(Dictionary<int, int> dict)
    {
        // Empties the previously stored dictionary, then stores the new one in its place.
        m_DrawCardInfo.DictOnceDrawReward.Clear();
        m_DrawCardInfo.DictOnceDrawReward = dict;
    }
    //单抽 END---------------------

    //十抽 start---------------------
    public Dictionary<int, int> getRewardList()
    {
        return m_DrawCardInfo.DictRewardList;
    }

    public void setRewardList(Dictionary<int, int> dict)
    {
        m_DrawCardInfo.DictRewardList.Clear();
        m_DrawCardInfo.DictRewardList = dict;
    }
    //十抽 END---------------------
}
