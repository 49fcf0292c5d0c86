/*
 * Drives one quest card in the quest list: its countdown, its completed state, the reward payout
 * and the walking character shown on it. Update recomputes the remaining time each frame from the
 * stored start stamp. Once that drops below zero, Update marks the shared QuestInfo complete and
 * calls RefreshQuest, which swaps the timer and speed-up button for the complete button.
 * ClickComplete pays out through getMaterial and only then removes the quest from QuestControl and
 * destroys the card. m_QuestInfo is dereferenced without a null check in Update, so it has to be
 * assigned before the card starts updating.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using System;
using System.Collections.Generic;

public class QuestItem : MonoBehaviour
{

    public Image m_QuestBg;
    public Text m_QuestName;
    public Text m_QuestArea;
    public Text m_QuestCollection;
    public Text m_QuestTimeLeft;
    public Button m_CompleteBtn;
    public Button m_QuickenBtn;
    public SkeletonAnimation m_skin;
    public GameObject m_Npc;
    [HideInInspector]
    public int m_QuestId;
    [HideInInspector]
    public float m_TimeLeft;
    public QuestInfo m_QuestInfo;
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        // The isComplete check makes the switch happen once; after that, frames fall to the else
        // branch, which keeps updating the timer text even though it is hidden.
        if (m_TimeLeft < 0 && m_QuestInfo.isComplete == false)
        {
            m_QuestInfo.isComplete = true;
            RefreshQuest();
        }
        else
        {
            // This decrement only matters when there is no timer text; otherwise the next lines
            // overwrite it from wall-clock stamps, minus time removed by speed-ups: Time 450,
            // started 100 earlier, with AccelerateTime 50 leaves 300.
            m_TimeLeft -= Time.deltaTime;
            if (m_QuestTimeLeft != null)
            {
                long timeStamp = TimeUtil.GetTimeStamp(true);
                m_TimeLeft = m_QuestInfo.Time - ( timeStamp - m_QuestInfo.StartTime)-m_QuestInfo.AccelerateTime;
                m_QuestTimeLeft.text = "剩余时间 : " + TimeUtil.GetSecondString((long)m_TimeLeft);
            }
        }
    }


    public void InitNpc()
    {
        // outfitID and m_OutfitRGB are read in parallel by index, so the colour array needs at
        // least as many entries as the outfit list.
        int[] outfitID = ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_OutFit;
        Vector3[] Rgbcolor = ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_OutfitRGB;
        for (int i = 0; i < outfitID.Length; i++)
        {
            // Each outfit row names a skeleton slot (Part) and a texture under that part's folder;
            // the texture becomes a region attachment on that slot and is tinted with the matching
            // RGB triple.
            NpcOutfitDefine skinData = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(outfitID[i]);
            Texture2D texture = ResourcesLoad.Load<Texture2D>("Texture/UI/Npc/" + skinData.Part + "/" + skinData.PartName);
            SkeletonAnimationDressup.CreateRegionAttachmentByTexture(m_skin.skeleton.FindSlot(skinData.Part), texture);
            m_skin.skeleton.FindSlot(skinData.Part).SetColor(new Color(Rgbcolor[i].x, Rgbcolor[i].y, Rgbcolor[i].z));
        }
        // Start delay of 0 to 5 whole seconds, since the int Range excludes 6.
        int interRandom = UnityEngine.Random.Range(0, 6);
        DOTween.Sequence().AppendInterval(interRandom).AppendCallback(delegate ()
        {

            // Each loop pass runs this callback and then waits 10 seconds; the callback starts a 2
            // second walk, a pause of 1 to 4 seconds drawn anew each pass, and a 2 second walk
            // back, at most 8 seconds, so it ends before the next pass begins.
            DOTween.Sequence().AppendCallback(delegate ()
            {
                int interlRandom = UnityEngine.Random.Range(1, 5);
                m_skin.state.SetAnimation(0, "walk_01", true);
                // Scale -1 on X mirrors the character for the walk right; it is set back to 1
                // before the walk back.
                m_Npc.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
                // The walk right and back nets zero offset, so the character stays in place across
                // the endless 10 second loop. Each sequence is linked to this item, so it is killed
                // with it.
                DOTween.Sequence().Append(m_Npc.transform.DOBlendableLocalMoveBy(new Vector3(200, 0, 0), 2).SetEase(Ease.Linear)).AppendCallback(delegate ()
                {
                    m_skin.state.SetAnimation(0, "idle_01", true);

                }).AppendInterval(interlRandom).AppendCallback(delegate ()
               {
                   m_skin.state.SetAnimation(0, "walk_01", true);
                   m_Npc.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                   DOTween.Sequence().Append(m_Npc.transform.DOBlendableLocalMoveBy(new Vector3(-200, 0, 0), 2).SetEase(Ease.Linear)).AppendCallback(delegate ()
                   {
                       m_skin.state.SetAnimation(0, "idle_01", true);

                   }).SetLink(gameObject);
               }).SetLink(gameObject);

            }).AppendInterval(10).SetLoops(-1).SetLink(gameObject);
        }).SetLink(gameObject);
    }

    public void RefreshQuest()
    {
        if (m_QuestInfo != null)
        {
            // The background sprite is picked by appending the region tag to the path, so region 2
            // loads the sprite named 70002.
            Sprite spr = ResourcesLoad.Load<Sprite>("Texture/UI/Quest/7000" + m_QuestInfo.Area);
            m_QuestBg.overrideSprite = spr;
            m_QuestName.text = m_QuestInfo.QuestName;
            string area = string.Empty;
            // Region tags 1 to 4 map to fixed names; any other tag leaves the label empty.
            switch (m_QuestInfo.Area)
            {
                case 1:
                    area = "森林";
                    break;
                case 2:
                    area = "草原";
                    break;
                case 3:
                    area = "山脉";
                    break;
                case 4:
                    area = "沙漠";
                    break;
                default:
                    break;
            }
            m_QuestArea.text = area;
            // Unfinished quests get the remaining time without AccelerateTime; Update recomputes
            // it with that term on later frames when the timer text exists.
            if (!m_QuestInfo.isComplete)
            {
                long timeStamp = TimeUtil.GetTimeStamp(true);

                m_TimeLeft = m_QuestInfo.Time - (timeStamp - m_QuestInfo.StartTime);

            }
            else
            {
                // Each widget is null-checked, so card prefabs without a timer, collection text or
                // one of the buttons still switch to the completed layout.
                if (m_QuestCollection != null)
                {
                    m_QuestCollection.gameObject.SetActive(false);
                }
                if (m_QuestTimeLeft != null)
                {
                    m_QuestTimeLeft.gameObject.SetActive(false);
                }
                if (m_QuickenBtn != null)
                {
                    m_QuickenBtn.gameObject.SetActive(false);
                }
                if (m_CompleteBtn != null)
                {
                    m_CompleteBtn.gameObject.SetActive(true);
                }
            }


        }

        // Saving runs after every refresh, including the one Update triggers on completion.
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
    }

    public void ClickComplete()
    {
        // Clicking an unfinished quest only saves.
        if (m_QuestInfo.isComplete == true)
        {

            

            // A failed payout (empty rewards or no backpack room) returns before any removal and
            // before saving, so the quest stays and can be claimed again.
            if(getMaterial()==false)
            {
                return;
            }


            ControlsBase<GuideControl>.Instance.addGuideRecord("1-0-1-1");
            AudioManager.PlayEffectAudio("complete", false, false);
            // The quest is removed from both QuestControl's object dictionary and its quest list,
            // matched by m_QuestId, before the card's GameObject is destroyed.
            ControlsBase<QuestControl>.Instance.m_dictQuestObj.Remove(m_QuestId);
            List<QuestInfo> infoList = ControlsBase<QuestControl>.Instance.getQuestInfoList();
            for (int i = 0; i < infoList.Count; i++)
            {
                if (infoList[i].Id == m_QuestId)
                {
                    infoList.RemoveAt(i);
                    ControlsBase<QuestControl>.Instance.setQuestInfoList(infoList);
                }
            }


            Destroy(this.gameObject);
        }
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
    }

    public void ClickQuicken()
    {
        // Only unfinished quests open the speed-up dialog, after setting the quest id and type 1
        // on QuickenControl.
        if (m_QuestInfo.isComplete == false)
        {
            ControlsBase<QuickenControl>.Instance.setQuestId(m_QuestId);
            ControlsBase<QuickenControl>.Instance.setQuickenType(1);
            ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Quicken/QuickView");
        }


    }

    public bool getMaterial()
    {
        // Reads back the JSON reward map written by QuestChooseView.ClickStartQuest, which maps
        // item id to quantity.
        Dictionary<int, int> roleDictionary= JsonUtility.FromJson<Serialization<int, int>>(m_QuestInfo.RewardList).ToDictionary();
        if (roleDictionary.Count <= 0)
        {
            ControlsBase<PopDialogControl>.Instance.popTipsDialog("任务异常");
            return false;
        }

        //获得材料数
        int mtlCount = 0;
        // Total item count across all rewards, passed to CompleteQuest below; rewards of 3 of one
        // item and 2 of another give 5.
        foreach (KeyValuePair<int, int> dictionary in roleDictionary)
        {
            mtlCount += dictionary.Value;
        }

        // Space is checked for the whole map before anything is added, so the payout is all or
        // nothing.
        if(ControlsBase<BackpackControl>.Instance.CheckBackpackSpace(roleDictionary) == false)
        {
            return false;
        }

        foreach (KeyValuePair<int, int> dictionary in roleDictionary)
        {
            ControlsBase<StatisticControl>.Instance.CustomEvent("AddMaterial_Quest_" + dictionary.Key, dictionary.Value);
            ControlsBase<BackpackControl>.Instance.addBackpackItem(dictionary.Key, dictionary.Value);
            ControlsBase<SettingControl>.Instance.addMaterialSchedule(dictionary.Key, dictionary.Value);
        }

        // The popup below reads the character's level and experience after this call.
        ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).CompleteQuest(mtlCount);
        GameObject alertToBattle = ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Quest/QuestComplete");

        if (alertToBattle != null)
        {
            RectTransform[] items = alertToBattle.GetComponentsInChildren<RectTransform>();
            foreach (RectTransform item in items)
            {
                // Fills the popup by child name; any other name is ignored.
                switch (item.name)
                {
                    case "ExpLv":
                        item.GetComponent<Text>().text = "Lv." + ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_Level;
                        break;
                    case "Expfill":
                        // The bar defaults to full and is replaced by m_Exp over the next level's
                        // ExpRequired only when a row for level + 1 exists.
                        item.GetComponent<Image>().fillAmount = 1;
                        NpcLevelDefine lvData = new NpcLevelDefine();
                        foreach (KeyValuePair<int, NpcLevelDefine> n in Util.Singleton<FileDataManager>.Instance.m_DictNpcLvData)
                        {
                            if (ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_Level + 1 == n.Value.Level)
                            {
                                lvData = n.Value;
                                item.GetComponent<Image>().fillAmount = ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_Exp / lvData.ExpRequired;
                                break;
                            }

                        }

                        break;
                    case "Content":

                        // One material row per reward entry, with its icon loaded by item id.
                        foreach (KeyValuePair<int, int> roleDictionary1 in roleDictionary)
                        {
                            GameObject temp = GameObject.Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Quest/Materials_Item"));
                            temp.transform.SetParent(item.transform, false);
                            RectTransform[] items1 = temp.GetComponentsInChildren<RectTransform>();
                            foreach (RectTransform item1 in items1)
                            {
                                switch (item1.name)
                                {
                                    case "icon":
                                        item1.GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Material/" + roleDictionary1.Key);
                                        break;
                                    case "num":
                                        item1.GetComponent<Text>().text = "x" + roleDictionary1.Value;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        item.transform.localPosition = new Vector3(0, 0, 0);
                        break;

                    case "SkillContent":
                        // The first row shows experience the same way as Expfill, and adds the
                        // m_Exp / ExpRequired text.
                        GameObject tempExp = GameObject.Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Quest/Skill_Item"));
                        tempExp.transform.SetParent(item.transform, false);
                        tempExp.transform.Find("name").GetComponent<Text>().text = "Exp";
                        tempExp.transform.Find("Lv").GetComponent<Text>().text = "Lv." + ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_Level;
                        tempExp.transform.Find("fill").GetComponent<Image>().fillAmount = 1;
                        NpcLevelDefine expLvData = new NpcLevelDefine();
                        foreach (KeyValuePair<int, NpcLevelDefine> n in Util.Singleton<FileDataManager>.Instance.m_DictNpcLvData)
                        {
                            if (ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_Level + 1 == n.Value.Level)
                            {
                                expLvData = n.Value;
                                tempExp.transform.Find("fill").GetComponent<Image>().fillAmount = ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_Exp / expLvData.ExpRequired;
                                tempExp.transform.Find("schedule").GetComponent<Text>().text = ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_Exp + "/" + expLvData.ExpRequired;
                                break;
                            }

                        }

                        // Then one row for each skill the character knows, using the table row
                        // whose SameSkill and level match; skills with Upgradable 2 show a full
                        // bar and no progress text, and the others show skill exp over ExpRequired
                        // as a float ratio, so 30 of 120 fills a quarter.
                        foreach (KeyValuePair<int, int> n in ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_Skill)
                        {
                            foreach (KeyValuePair<int, SkillDataDefine> k in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
                            {
                                if (n.Key == k.Value.SameSkill && n.Value == k.Value.CurrentSkillLevel)
                                {
                                    GameObject tempSkill = GameObject.Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Quest/Skill_Item"));
                                    tempSkill.transform.SetParent(item.transform, false);
                                    tempSkill.transform.Find("name").GetComponent<Text>().text = k.Value.SkillName;
                                    tempSkill.transform.Find("Lv").GetComponent<Text>().text = "Lv." +n.Value;
                                    if(k.Value.Upgradable==2)
                                    {
                                        tempSkill.transform.Find("schedule").gameObject.SetActive(false);
                                        tempSkill.transform.Find("fill").GetComponent<Image>().fillAmount = 1;
                                    }
                                    else
                                    {
                                        tempSkill.transform.Find("schedule").GetComponent<Text>().text = ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_SkillExp[n.Key] + "/" + k.Value.ExpRequired;
                                        tempSkill.transform.Find("fill").GetComponent<Image>().fillAmount = (float)ControlsBase<NpcControl>.Instance.GetNpcObj(m_QuestInfo.NpcId).m_SkillExp[n.Key] / (float)k.Value.ExpRequired;
                                    }

                                    break;
                                }

                            }
                        }
                        break;

                    default:
                        break;
                }
            }
        }
        return true;
    }
}
