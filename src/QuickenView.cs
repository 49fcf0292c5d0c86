/*
 * Drives the speed-up panel for one running task, chosen by QuickenControl's type. Type 1 targets
 * the row registered in QuestControl.m_dictQuestObj under getQuestId, and any other type targets
 * the row in CreateControl.m_dictCreateObj under getCraftId. InitView builds one row per SpeedUp
 * table entry after the first. Update then recomputes, each frame, the remaining-time labels, the
 * free speed-up countdown, the diamond cost of finishing at once and the ad cooldown. The click
 * handlers use the cached m_FreeTimeLeft and m_FullSpeedUpNum, change the target's completion or
 * AccelerateTime, refresh both progress views, save, and destroy the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Polymer;

public class QuickenView : MonoBehaviour
{
    public Text m_TxtTimeLeft;
    public Text m_TxtFreeTimeLeft;
    public Text m_TxtAdTimeLeft;
    public Text m_TxtFullSpeedUpNum;
    /// <summary>
    /// Filled with the ratio of remaining time to the target's total Time, so it empties as the
    /// wait runs down.
    /// </summary>
    public Image m_TimeProgress;
    public VerticalLayoutGroup m_Layout;
    /// <summary>
    /// Disabled by InitView when AdControl reports no ad loaded, then switched each frame by Update
    /// according to the ad cooldown.
    /// </summary>
    public Button m_AdSpeedUpBtn;

    /// <summary>
    /// Remaining time minus 120, computed in Update; ClickFreeSpeedUp reads this cached value, and
    /// zero or less counts as the free speed-up being available.
    /// </summary>
    private float m_FreeTimeLeft;
    /// <summary>
    /// Diamond cost of finishing at once, computed in Update from the SpeedUp table;
    /// ClickFullSpeedUp charges this cached amount, and it keeps its previous value on frames where
    /// no table entry matches.
    /// </summary>
    private int m_FullSpeedUpNum;

    // Use this for initialization
    void Start()
    {
        // Rows are built only once here; after that, Update changes only labels and button state.
        InitView();
    }

    // Update is called once per frame
    void Update()
    {
        // The else branch repeats every step below against the craft row, so a change to one
        // branch usually has to be mirrored in the other.
        if (ControlsBase<QuickenControl>.Instance.getQuickenType() == 1)
        {
            if (ControlsBase<QuestControl>.Instance.m_dictQuestObj.ContainsKey(
                    ControlsBase<QuickenControl>.Instance.getQuestId()) &&
                m_TxtTimeLeft != null && m_TimeProgress != null)
            {
                // Returning here ends the whole Update for this frame, so once the target is
                // complete the free, cost and ad labels below stop refreshing as well.
                if (ControlsBase<QuestControl>.Instance.m_dictQuestObj[
                        ControlsBase<QuickenControl>.Instance.getQuestId()].m_QuestInfo.isComplete)
                {
                    return;
                }

                // The remaining time is cast to long only for formatting; the fill amount below
                // uses the uncast value.
                m_TxtTimeLeft.text = TimeUtil.GetSecondString(
                    (long) ControlsBase<QuestControl>.Instance.m_dictQuestObj[
                        ControlsBase<QuickenControl>.Instance.getQuestId()].m_TimeLeft);
                m_TimeProgress.fillAmount = ControlsBase<QuestControl>.Instance.m_dictQuestObj[
                                                ControlsBase<QuickenControl>.Instance.getQuestId()].m_TimeLeft /
                                            ControlsBase<QuestControl>.Instance.m_dictQuestObj[
                                                    ControlsBase<QuickenControl>.Instance.getQuestId()].m_QuestInfo
                                                .Time;
            }

            if (ControlsBase<QuestControl>.Instance.m_dictQuestObj.ContainsKey(
                    ControlsBase<QuickenControl>.Instance.getQuestId()) && m_TxtFreeTimeLeft != null)
            {
                if (ControlsBase<QuestControl>.Instance.m_dictQuestObj[
                        ControlsBase<QuickenControl>.Instance.getQuestId()].m_QuestInfo.isComplete)
                {
                    return;
                }

                long currentTime = TimeUtil.GetTimeStamp();
                // The free option opens once 120 or less remains: with m_TimeLeft 150 this gives
                // 30 and a countdown label, and with 100 it gives -20 and the ready text.
                m_FreeTimeLeft = ControlsBase<QuestControl>.Instance.m_dictQuestObj[
                                     ControlsBase<QuickenControl>.Instance.getQuestId()].m_TimeLeft - 120;
                if (m_FreeTimeLeft <= 0)
                {
                    m_TxtFreeTimeLeft.text = "可加速";
                }
                else
                {
                    m_TxtFreeTimeLeft.text =
                        TimeUtil.GetSecondString((long) m_FreeTimeLeft) + "后可免费加速";
                }
            }

            // The cost label is refreshed every frame by reloading the SpeedUp table and picking a
            // per-second rate that fits the current remaining time.
            if (m_TxtFullSpeedUpNum != null)
            {
                List<SpeedUpDefine> speedDatas =
                    Util.Singleton<ConfigDataManager>.Instance.LoadJson<SpeedUpDefine>("SpeedUp");
                // Scans from the last entry down to index 1, so entry 0 is never used here,
                // matching InitView, which builds no row for it; the first entry found whose
                // SpeedUpTime is at or below the remaining time wins.
                for (int i = speedDatas.Count - 1; i > 0; i--)
                {
                    if (ControlsBase<QuestControl>.Instance.m_dictQuestObj.ContainsKey(
                        ControlsBase<QuickenControl>.Instance.getQuestId()))
                    {
                        if (ControlsBase<QuestControl>.Instance.m_dictQuestObj[
                                ControlsBase<QuickenControl>.Instance.getQuestId()].m_TimeLeft >= speedDatas[i]
                                .SpeedUpTime)
                        {
                            // Cost is remaining time times that entry's GemPerSec, truncated to
                            // int: with m_TimeLeft 500 and a matching GemPerSec of 0.1 the cost is
                            // 50.
                            m_FullSpeedUpNum =
                                (int) (ControlsBase<QuestControl>.Instance.m_dictQuestObj[
                                    ControlsBase<QuickenControl>.Instance.getQuestId()].m_TimeLeft *
                                       speedDatas[i]
                                           .GemPerSec);
                            m_TxtFullSpeedUpNum.text = m_FullSpeedUpNum.ToString();
                            break;
                        }
                    }
                    else
                    {
                        // If the target row is no longer registered, the panel removes itself;
                        // this check only runs when the table has more than one entry, because
                        // otherwise the loop body never executes.
                        Destroy(gameObject);
                        break;
                    }
                }
            }

            if (m_TxtAdTimeLeft != null)
            {
                // A stored ad time of 0 skips the cooldown arithmetic and offers the ad button at
                // once.
                if (ControlsBase<UserBaseInfoControl>.Instance.getQuestAdSpeedUpTime() == 0)
                {
                    m_AdSpeedUpBtn.interactable = true;
                    m_TxtAdTimeLeft.text = "广告加速";
                }
                else
                {
                    long currentTime = TimeUtil.GetTimeStamp();
                    // The cooldown is 300 * 60 = 18000 after the stored ad time: if 17400 has
                    // passed since then, 600 remains, the button is disabled and the label shows
                    // that remainder.
                    float m_AdFreeTimeLeft = 300 * 60 -
                                             (currentTime -
                                              ControlsBase<UserBaseInfoControl>.Instance.getQuestAdSpeedUpTime());
                    if (m_AdFreeTimeLeft <= 0)
                    {
                        m_TxtAdTimeLeft.text = "广告加速";
                        m_AdSpeedUpBtn.interactable = true;
                    }
                    else
                    {
                        m_AdSpeedUpBtn.interactable = false;
                        m_TxtAdTimeLeft.text = "" + TimeUtil.GetSecondStrings((long) m_AdFreeTimeLeft);
                    }
                }
            }
        }
        else
        {
            // Craft branch: the same four label updates as the quest branch, keyed by getCraftId
            // in CreateControl.m_dictCreateObj and reading m_CreateInfo instead of m_QuestInfo.
            if (ControlsBase<CreateControl>.Instance.m_dictCreateObj.ContainsKey(
                    ControlsBase<QuickenControl>.Instance.getCraftId()) &&
                m_TxtTimeLeft != null && m_TimeProgress != null)
            {
                // As in the quest branch, returning here skips every later label update this
                // frame.
                if (ControlsBase<CreateControl>.Instance.m_dictCreateObj[
                        ControlsBase<QuickenControl>.Instance.getCraftId()].m_CreateInfo.isComplete)
                {
                    return;
                }

                m_TxtTimeLeft.text = TimeUtil.GetSecondString(
                    (long) ControlsBase<CreateControl>.Instance.m_dictCreateObj[
                        ControlsBase<QuickenControl>.Instance.getCraftId()].m_TimeLeft);
                m_TimeProgress.fillAmount = ControlsBase<CreateControl>.Instance.m_dictCreateObj[
                                                ControlsBase<QuickenControl>.Instance.getCraftId()].m_TimeLeft /
                                            ControlsBase<CreateControl>.Instance.m_dictCreateObj[
                                                    ControlsBase<QuickenControl>.Instance.getCraftId()].m_CreateInfo
                                                .Time;
            }

            if (ControlsBase<CreateControl>.Instance.m_dictCreateObj.ContainsKey(
                    ControlsBase<QuickenControl>.Instance.getCraftId()) && m_TxtFreeTimeLeft != null)
            {
                if (ControlsBase<CreateControl>.Instance.m_dictCreateObj[
                        ControlsBase<QuickenControl>.Instance.getCraftId()].m_CreateInfo.isComplete)
                {
                    return;
                }

                long currentTime = TimeUtil.GetTimeStamp();
                // Same 120 threshold as for quests; ClickFreeSpeedUp reads this value for crafts
                // too.
                m_FreeTimeLeft = ControlsBase<CreateControl>.Instance.m_dictCreateObj[
                                     ControlsBase<QuickenControl>.Instance.getCraftId()].m_TimeLeft - 120;
                if (m_FreeTimeLeft <= 0)
                {
                    m_TxtFreeTimeLeft.text = "可加速";
                }
                else
                {
                    m_TxtFreeTimeLeft.text =
                        TimeUtil.GetSecondString((long) m_FreeTimeLeft) + "后可免费加速";
                }
            }

            if (m_TxtFullSpeedUpNum != null)
            {
                List<SpeedUpDefine> speedDatas =
                    Util.Singleton<ConfigDataManager>.Instance.LoadJson<SpeedUpDefine>("SpeedUp");
                // Same descending search as for quests, with index 0 never reached.
                for (int i = speedDatas.Count - 1; i > 0; i--)
                {
                    if (ControlsBase<CreateControl>.Instance.m_dictCreateObj.ContainsKey(
                        ControlsBase<QuickenControl>.Instance.getCraftId()))
                    {
                        if (ControlsBase<CreateControl>.Instance.m_dictCreateObj[
                                ControlsBase<QuickenControl>.Instance.getCraftId()].m_TimeLeft >= speedDatas[i]
                                .SpeedUpTime)
                        {
                            m_FullSpeedUpNum = (int) (ControlsBase<CreateControl>.Instance.m_dictCreateObj[
                                                          ControlsBase<QuickenControl>.Instance.getCraftId()]
                                                          .m_TimeLeft *
                                                      speedDatas[i].GemPerSec);
                            m_TxtFullSpeedUpNum.text = m_FullSpeedUpNum.ToString();
                            break;
                        }
                    }
                    else
                    {
                        // A craft row missing from the dictionary makes the panel destroy itself.
                        Destroy(gameObject);
                        break;
                    }
                }
            }

            if (m_TxtAdTimeLeft != null)
            {
                if (ControlsBase<UserBaseInfoControl>.Instance.getCreateAdSpeedUpTime() == 0)
                {
                    m_TxtAdTimeLeft.text = "广告加速";
                    m_AdSpeedUpBtn.interactable = true;
                }
                else
                {
                    long currentTime = TimeUtil.GetTimeStamp();
                    // Uses the separate craft ad timestamp, so the quest and craft ad cooldowns
                    // run independently of each other.
                    float m_AdFreeTimeLeft = 300 * 60 -
                                             (currentTime -
                                              ControlsBase<UserBaseInfoControl>.Instance.getCreateAdSpeedUpTime());
                    if (m_AdFreeTimeLeft <= 0)
                    {
                        m_TxtAdTimeLeft.text = "广告加速";
                        m_AdSpeedUpBtn.interactable = true;
                    }
                    else
                    {
                        m_AdSpeedUpBtn.interactable = false;
                        m_TxtAdTimeLeft.text = "" + TimeUtil.GetSecondStrings((long) m_AdFreeTimeLeft);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs once from Start. It sets the ad button's initial state, may send an impression
    /// statistic, and builds one quick_item row per SpeedUp entry after the first.
    /// </summary>
    private void InitView()
    {
        // This only disables; when an ad is loaded, the button keeps its scene state until Update
        // sets it.
        if (!ControlsBase<AdControl>.Instance.getAdIsLoad())
        {
            m_AdSpeedUpBtn.interactable = false;
        }        

        // SpeedupImpressions is sent only when the stored ad timestamp for the current type is 0.
        if (ControlsBase<QuickenControl>.Instance.getQuickenType() == 1)
        {
            if (ControlsBase<UserBaseInfoControl>.Instance.getQuestAdSpeedUpTime() == 0)
            {
                ControlsBase<StatisticControl>.Instance.CustomEvent("SpeedupImpressions", 1);
            }
        }
        else
        {
            if (ControlsBase<UserBaseInfoControl>.Instance.getCreateAdSpeedUpTime() == 0)
            {
                ControlsBase<StatisticControl>.Instance.CustomEvent("SpeedupImpressions", 1);
            }
        }
        List<SpeedUpDefine> speedDatas = Util.Singleton<ConfigDataManager>.Instance.LoadJson<SpeedUpDefine>("SpeedUp");
        for (int i = 0; i < speedDatas.Count; i++)
        {
            // Entry 0 gets no row; Update's cost search also stops before it.
            if (i == 0)
            {
                continue;
            }

            GameObject go = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Quicken/quick_item"));
            go.transform.SetParent(m_Layout.transform, false);
            // Children are recognised by name, so the prefab's children must keep the names name,
            // time, QuickenBtn, icon and num; any other child is left untouched.
            Transform[] trans = go.GetComponentsInChildren<Transform>();
            // A fresh copy per iteration is needed because the click lambda below runs later. A
            // lambda that captured the shared for-loop variable i would read its final value,
            // speedDatas.Count, and index past the list.
            int index = i;
            foreach (Transform tran in trans)
            {
                switch (tran.name)
                {
                    case "name":
                        tran.GetComponent<Text>().text = speedDatas[index].ItemName;
                        break;
                    case "time":
                        // Shows SpeedUpTime divided by 60 as minutes; for example, 1800 shows 30.
                        tran.GetComponent<Text>().text = "减少" + speedDatas[index].SpeedUpTime / 60 + "分钟等待时间";
                        break;
                    case "QuickenBtn":
                        // Each button passes its own entry's Item_ID to ClickPropSpeedUp, which
                        // uses a held item first and diamonds otherwise.
                        tran.GetComponent<Button>().onClick.AddListener(() => ClickPropSpeedUp(speedDatas[index].Item_ID));
                        tran.Find("Text").GetComponent<Text>().text = "使用";
                        break;
                    case "icon":
                        // The icon is hidden when the backpack holds at least one of the item, so
                        // it only shows on rows that display a diamond price.
                        if (ControlsBase<BackpackControl>.Instance.getDictPropBackpack()
                                .ContainsKey(speedDatas[index].Item_ID) &&
                            ControlsBase<BackpackControl>.Instance.getDictPropBackpack()[
                                speedDatas[index].Item_ID] > 0)
                        {
                            tran.gameObject.SetActive(false);
                        }

                        break;
                    case "num":
                        // An owned count above zero shows that count at x 212. A zero count, or an
                        // item absent from the backpack, shows DiamondValue at x 230 instead,
                        // which is the price ClickPropSpeedUp charges when no item is held.
                        if (ControlsBase<BackpackControl>.Instance.getDictPropBackpack()
                            .ContainsKey(speedDatas[index].Item_ID))
                        {
                            if (ControlsBase<BackpackControl>.Instance.getDictPropBackpack()[
                                    speedDatas[index].Item_ID] >
                                0)
                            {
                                tran.GetComponent<Text>().text = "拥有" +
                                                                 ControlsBase<BackpackControl>.Instance
                                                                     .getDictPropBackpack()[
                                                                         speedDatas[index].Item_ID] +
                                                                 "个";
                                tran.localPosition = new Vector3(212, tran.localPosition.y);
                            }
                            else
                            {
                                tran.GetComponent<Text>().text = speedDatas[i].DiamondValue.ToString();
                                tran.localPosition = new Vector3(230, tran.localPosition.y);
                            }
                        }
                        else
                        {
                            tran.GetComponent<Text>().text = speedDatas[i].DiamondValue.ToString();
                            tran.localPosition = new Vector3(230, tran.localPosition.y);
                        }

                        break;
                }
            }
        }

        m_Layout.transform.localPosition = new Vector3(m_Layout.transform.localPosition.x, 0, 0);
    }

    /// <summary>
    /// Checks the per-type ad cooldown, then shows a rewarded ad; only the ad's success callback
    /// applies the speed-up, which cuts 20% of the target's total Time.
    /// </summary>
    public void ClickAdSpeedUp()
    {
        // The click statistic is sent before any check, so it also counts clicks rejected by the
        // cooldown or by an unready ad.
        ControlsBase<StatisticControl>.Instance.CustomEvent("SpeedupAdClicks", 1);
        Debug.Log("Ad");
        if (ControlsBase<QuickenControl>.Instance.getQuickenType() == 1)
        {
            long currentTime = TimeUtil.GetTimeStamp();
            // Same 18000 cooldown as in Update. With a stored time of 0, the remainder is 18000
            // minus the current timestamp, which is negative for any timestamp above 18000, so a
            // first use passes.
            float m_AdFreeTimeLeft = 300 * 60 -
                                     (currentTime - ControlsBase<UserBaseInfoControl>.Instance.getQuestAdSpeedUpTime());
            if (m_AdFreeTimeLeft > 0)
            {
                ControlsBase<PopDialogControl>.Instance.popTipsDialog("加速失败," + TimeUtil.GetSecondString((long) m_AdFreeTimeLeft) + "后可使用广告加速.");
                return;
            }
        }
        else
        {
            long currentTime = TimeUtil.GetTimeStamp();
            float m_AdFreeTimeLeft = 300 * 60 -
                                     (currentTime - ControlsBase<UserBaseInfoControl>.Instance.getCreateAdSpeedUpTime());
            if (m_AdFreeTimeLeft > 0)
            {
                ControlsBase<PopDialogControl>.Instance.popTipsDialog("加速失败," + TimeUtil.GetSecondString((long) m_AdFreeTimeLeft) + "后可使用广告加速.");
                return;
            }        
        }

        // Readiness is asked of PolyBaseApi directly, separately from the AdControl flag checked
        // in InitView.
        if (PolyBaseApi.isRewardReady())
        {
            // The callback reads the quicken type again when it runs, rather than using a value
            // captured here.
            ControlsBase<AdControl>.Instance.ShowAd(ControlsBase<QuickenControl>.Instance.getQuickenType(), () =>
            {
                // Unity's Destroy takes effect at the end of the frame, so the rest of this
                // callback still runs.
                Destroy(gameObject);
                if (ControlsBase<QuickenControl>.Instance.getQuickenType() == 1)
                {
                    // Recording the time starts the cooldown that Update and the check above count
                    // down from.
                    ControlsBase<UserBaseInfoControl>.Instance.setQuestAdSpeedUpTime(TimeUtil.GetTimeStamp());
                    // Adds 20% of total Time, truncated to int: a Time of 600 adds 120, and a Time
                    // of 7 adds 1.
                    ControlsBase<QuestControl>.Instance.m_dictQuestObj[ControlsBase<QuickenControl>.Instance.getQuestId()].m_QuestInfo.AccelerateTime += (int) (
                        ControlsBase<QuestControl>.Instance.m_dictQuestObj[
                            ControlsBase<QuickenControl>.Instance.getQuestId()].m_QuestInfo.Time * 0.2f);
                    ControlsBase<QuestControl>.Instance
                        .m_dictQuestObj[ControlsBase<QuickenControl>.Instance.getQuestId()].RefreshQuest();
                }
                else
                {
                    ControlsBase<UserBaseInfoControl>.Instance.setCreateAdSpeedUpTime(TimeUtil.GetTimeStamp());
                    ControlsBase<CreateControl>.Instance.m_dictCreateObj[ControlsBase<QuickenControl>.Instance.getCraftId()].m_CreateInfo.AccelerateTime += (int) (
                        ControlsBase<CreateControl>.Instance.m_dictCreateObj[
                            ControlsBase<QuickenControl>.Instance.getCraftId()].m_CreateInfo.Time * 0.2f);
                    ControlsBase<CreateControl>.Instance
                        .m_dictCreateObj[ControlsBase<QuickenControl>.Instance.getCraftId()].RefreshCreate();
                }
                // Refreshing both progress views and saving follow every successful speed-up in
                // this class, whichever type was targeted.
                ControlsBase<PopDialogControl>.Instance.popTipsDialog("加速成功,时间减少20%");
                ControlsBase<QuestControl>.Instance.RefreshQuestProgressView();
                ControlsBase<CreateControl>.Instance.RefreshCreateProgressView();
                Util.Singleton<SaveDataManager>.Instance.SaveDate();
            }, () =>
            {
                // The failure callback only shows a tip; no timestamp is stored, so the cooldown
                // does not start.
                ControlsBase<PopDialogControl>.Instance.popTipsDialog("广告展示失败");
            });
        }
        else
        {
            ControlsBase<PopDialogControl>.Instance.popTipsDialog("广告尚未准备好");
        }
    }

    /// <summary>
    /// Completes the target outright when the free window, as last computed by Update, is open; the
    /// saves, view refreshes and tip run whether or not that happens.
    /// </summary>
    public void ClickFreeSpeedUp()
    {
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
        Debug.Log("Free");
        // m_FreeTimeLeft is only written by Update, so this decision uses the value from the most
        // recent frame.
        if (m_FreeTimeLeft <= 0)
        {
            if (ControlsBase<QuickenControl>.Instance.getQuickenType() == 1)
            {
                // Setting isComplete and calling RefreshQuest marks the quest done; once it is
                // complete, Update returns early every frame.
                ControlsBase<QuestControl>.Instance.m_dictQuestObj[ControlsBase<QuickenControl>.Instance.getQuestId()].m_QuestInfo
                    .isComplete = true;
                ControlsBase<QuestControl>.Instance.m_dictQuestObj[ControlsBase<QuickenControl>.Instance.getQuestId()].RefreshQuest();
            }
            else
            {
                ControlsBase<CreateControl>.Instance.m_dictCreateObj[ControlsBase<QuickenControl>.Instance.getCraftId()].m_CreateInfo
                    .isComplete = true;
                ControlsBase<CreateControl>.Instance.m_dictCreateObj[ControlsBase<QuickenControl>.Instance.getCraftId()].RefreshCreate();
            }
            ControlsBase<PopDialogControl>.Instance.popTipsDialog("加速成功");
            Destroy(gameObject);
        }
        else
        {
            ControlsBase<PopDialogControl>.Instance.popTipsDialog("尚未到加速时间");
        }
        ControlsBase<QuestControl>.Instance.RefreshQuestProgressView();
        ControlsBase<CreateControl>.Instance.RefreshCreateProgressView();
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
    }

    /// <summary>
    /// Charges m_FullSpeedUpNum diamonds. If addDiamond returns true, it completes the target, logs
    /// the spend, records guide progress and closes the panel; if it returns false, nothing else
    /// happens.
    /// </summary>
    public void ClickFullSpeedUp()
    {
        // The cost is the one Update computed on the latest frame, passed negated; a cost of 50 is
        // passed as -50.
        if (ControlsBase<UserBaseInfoControl>.Instance.addDiamond(-m_FullSpeedUpNum))
        {
            if (ControlsBase<QuickenControl>.Instance.getQuickenType() == 1)
            {
                ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceDiamond_SpeedUpQuest", m_FullSpeedUpNum);
                ControlsBase<PopDialogControl>.Instance.popTipsDialog("加速成功");
                ControlsBase<QuestControl>.Instance.m_dictQuestObj[ControlsBase<QuickenControl>.Instance.getQuestId()].m_QuestInfo
                    .isComplete = true;
                ControlsBase<QuestControl>.Instance.m_dictQuestObj[ControlsBase<QuickenControl>.Instance.getQuestId()].RefreshQuest();
            }
            else
            {
                ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceDiamond_SpeedUpCreate", m_FullSpeedUpNum);
                ControlsBase<PopDialogControl>.Instance.popTipsDialog("加速成功");
                ControlsBase<CreateControl>.Instance.m_dictCreateObj[ControlsBase<QuickenControl>.Instance.getCraftId()].m_CreateInfo
                    .isComplete = true;
                ControlsBase<CreateControl>.Instance.m_dictCreateObj[ControlsBase<QuickenControl>.Instance.getCraftId()].RefreshCreate();
            }
            // Three guide keys are added: a fixed one, one with 0 in its second field, and one
            // with the current quicken type there; the last two share 160000 as their third field.
            ControlsBase<GuideControl>.Instance.addGuideRecord("2-0-0-1");
            ControlsBase<GuideControl>.Instance.addGuideRecord("2-0-160000-1");
            ControlsBase<GuideControl>.Instance.addGuideRecord("2-" + ControlsBase<QuickenControl>.Instance.getQuickenType() + "-160000-1");
            ControlsBase<QuestControl>.Instance.RefreshQuestProgressView();
            ControlsBase<CreateControl>.Instance.RefreshCreateProgressView();
            Util.Singleton<SaveDataManager>.Instance.SaveDate();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Applies the speed-up item with this id. A held copy is consumed if there is one; otherwise
    /// its DiamondValue is charged. Either way, SpeedUpTime is added to the target's
    /// AccelerateTime. If neither succeeds, nothing happens.
    /// </summary>
    public void ClickPropSpeedUp(int id)
    {
        // ContainsKey is checked before indexing so a missing key is never read; a key present
        // with count 0 falls through to the diamond branch.
        if (ControlsBase<BackpackControl>.Instance.getDictPropBackpack().ContainsKey(id) &&
            ControlsBase<BackpackControl>.Instance.getDictPropBackpack()[id] > 0)
        {
            ControlsBase<BackpackControl>.Instance.addPropItem(id, -1);
            ControlsBase<PopDialogControl>.Instance.popTipsDialog(Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<SpeedUpDefine>(id).ItemName + "成功");

            if (ControlsBase<QuickenControl>.Instance.getQuickenType() == 1)
            {
                // The statistic records the item's DiamondValue even in this branch, where the
                // item came from the backpack and no diamonds were spent.
                ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceDiamond_SpeedUpQuest", Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<SpeedUpDefine>(id).DiamondValue);
                // AccelerateTime grows by the item's SpeedUpTime; for example, 1800 raises it from
                // 0 to 1800. The row itself is not refreshed here, only the progress views below.
                ControlsBase<QuestControl>.Instance.m_dictQuestObj[ControlsBase<QuickenControl>.Instance.getQuestId()].m_QuestInfo.AccelerateTime +=
                    Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<SpeedUpDefine>(id).SpeedUpTime;
            }
            else
            {
                ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceDiamond_SpeedUpCreate", Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<SpeedUpDefine>(id).DiamondValue);
                ControlsBase<CreateControl>.Instance.m_dictCreateObj[ControlsBase<QuickenControl>.Instance.getCraftId()].m_CreateInfo.AccelerateTime +=
                    Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<SpeedUpDefine>(id).SpeedUpTime;
            }


            ControlsBase<QuestControl>.Instance.RefreshQuestProgressView();
            ControlsBase<CreateControl>.Instance.RefreshCreateProgressView();
            Util.Singleton<SaveDataManager>.Instance.SaveDate();
            // Destroy is deferred to the end of the frame, so the guide records below are still
            // written.
            Destroy(gameObject);
            // Guide keys follow the same pattern as in ClickFullSpeedUp, with the item id in place
            // of 160000.
            ControlsBase<GuideControl>.Instance.addGuideRecord("2-0-0-1");
            ControlsBase<GuideControl>.Instance.addGuideRecord("2-0-" + id + "-1");
            ControlsBase<GuideControl>.Instance.addGuideRecord("2-" + ControlsBase<QuickenControl>.Instance.getQuickenType() + "-" + id + "-1");
        }
        else if (ControlsBase<UserBaseInfoControl>.Instance.addDiamond(-Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<SpeedUpDefine>(id).DiamondValue))
        {
            // Diamond branch: reached only when the item is not held and addDiamond accepts the
            // negated DiamondValue; the steps below match the backpack branch.
            ControlsBase<PopDialogControl>.Instance.popTipsDialog(Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<SpeedUpDefine>(id).ItemName + "成功");

            if (ControlsBase<QuickenControl>.Instance.getQuickenType() == 1)
            {
                ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceDiamond_SpeedUpQuest", Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<SpeedUpDefine>(id).DiamondValue);
                ControlsBase<QuestControl>.Instance.m_dictQuestObj[ControlsBase<QuickenControl>.Instance.getQuestId()].m_QuestInfo.AccelerateTime +=
                    Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<SpeedUpDefine>(id).SpeedUpTime;
            }
            else
            {
                ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceDiamond_SpeedUpCreate", Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<SpeedUpDefine>(id).DiamondValue);
                ControlsBase<CreateControl>.Instance.m_dictCreateObj[ControlsBase<QuickenControl>.Instance.getCraftId()].m_CreateInfo.AccelerateTime +=
                    Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<SpeedUpDefine>(id).SpeedUpTime;
            }


            ControlsBase<QuestControl>.Instance.RefreshQuestProgressView();
            ControlsBase<CreateControl>.Instance.RefreshCreateProgressView();
            Util.Singleton<SaveDataManager>.Instance.SaveDate();
            Destroy(gameObject);
            ControlsBase<GuideControl>.Instance.addGuideRecord("2-0-0-1");
            ControlsBase<GuideControl>.Instance.addGuideRecord("2-0-" + id + "-1");
            ControlsBase<GuideControl>.Instance.addGuideRecord("2-" + ControlsBase<QuickenControl>.Instance.getQuickenType() + "-" + id + "-1");
        }
    }
}
