/*
 * Fills and drives the info panel for the NPC whose id is in NpcControl's m_SelectNpcId, fetching
 * that NPC again on every use instead of keeping it. Start builds the fixed parts: name, level,
 * stats, experience bar, outfit sprites and one row per owned skill. Update keeps the energy
 * readout and its recovery caption current each frame, and the Click handlers open secondary
 * dialogs or act on the NPC. Renaming goes through ReNameControls, which is given RefreshName as a
 * callback so the shown name follows a rename. Expulsion asks for confirmation, may roll a random
 * item loss, clears the NPC from the floor grid and the NPC dictionary, and saves.
 */
using System.Collections.Generic;
using Util;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class NpcInfoView : ViewBase<NpcInfoView>
{
    public Text m_NpcName;
    public Image m_Head;
    public Text m_ExpTxt;
    public Image m_ExpProgess;
    public Text m_EnergyValue;
    public Text m_BattleValue;
    public Text m_SpeedValue;
    public Text m_Lv;

    public Text m_EnergyTime;

    public Button m_DressUpBtn;
    public Button m_EditNameBtn;
    public Button m_RetractBtn;
    public Button m_ExpulsionBtn;

    public GridLayoutGroup m_Layout;

    public Image m_Face;
    public Image m_Hair;
    public Image m_Decoration;
    public Image m_Body;

    /// <summary>
    /// When this is false as InitView runs, the dress-up, rename, retract and expel buttons are
    /// made non-interactable; InitView never sets them back to interactable.
    /// </summary>
    public bool m_IsCanOperat = true;


    

    /// <summary>
    /// Maps item id to how many of that item are lost on expulsion; InitView clears it, RandomItem
    /// fills it, and the expulsion callback subtracts each entry from the backpack and lists it in
    /// the loss dialog.
    /// </summary>
    Dictionary<int, int> m_ItemList = new Dictionary<int, int>();
    

    void Start ()
    {
        InitView();

        // Hooks RefreshName into ReNameControls so that after ReNameViews writes a new NPC name,
        // this panel's name label is updated.
        ControlsBase<ReNameControls>.Instance.Init();
        ControlsBase<ReNameControls>.Instance.RefreshNpcReNameView = RefreshName;

        Npc tatNpc = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId);
        // Each owned skill (key to level) is matched against the skill table on both SameSkill and
        // CurrentSkillLevel; the first match adds one Skill_Txt row, and a skill with no matching
        // entry gets no row.
        foreach (var tatSkill in tatNpc.m_Skill)
        {
            foreach (var dataSkill in FileDataManager.Instance.m_DictSkillData)
            {
                if (tatSkill.Key == dataSkill.Value.SameSkill && tatSkill.Value == dataSkill.Value.CurrentSkillLevel)
                {
                    GameObject txt = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/NpcInfo/Skill_Txt"));
                    txt.transform.SetParent(m_Layout.transform, false);
                    txt.transform.Find("Lv").GetComponent<Text>().text = "Lv." + tatSkill.Value;
                    txt.transform.Find("name").GetComponent<Text>().text = dataSkill.Value.SkillName;
                    break;
                }
            }
        }

        // Sets the layout's local y to 0 and keeps x; the two-argument Vector3 also makes z 0.
        m_Layout.transform.localPosition = new Vector3(m_Layout.transform.localPosition.x, 0);
    }
	
	void Update ()
    {
        // All per-frame work is skipped when the energy-time label is not assigned.
        if (m_EnergyTime == null)
        {
            return;
        }

        Npc tatNpc = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId);
        // Current energy is truncated and the maximum is rounded, so 7.9 of 19.6 shows as "7/20".
        m_EnergyValue.text = (int)tatNpc.m_Energy + "/" + (int)Mathf.Round(tatNpc.m_MaxEnergy);

        // The test uses the rounded maximum, so energy 19.5 against a maximum of 19.4 (rounded to
        // 19) counts as full. Otherwise a countdown shows when the NPC is off quest, or on quest
        // but owning skill 9, and the gathering caption shows in every other case.
        if (tatNpc.m_Energy >= Mathf.Round(tatNpc.m_MaxEnergy))
        {
            m_EnergyTime.text = "精力已满";
        }
        else if (tatNpc.m_IsQuest == false ||
            (tatNpc.m_IsQuest == true && tatNpc.m_Skill.ContainsKey(9)))
        {
            // The remaining recovery time is cut to whole seconds before TimeUtil formats it.
            m_EnergyTime.text = TimeUtil.GetSecondStrings((long)tatNpc.recoveryNeedTime) + "后恢复一点精力";
        }
        else
        {
            m_EnergyTime.text = "正在采集中...";
        }
    }

    /// <summary>
    /// Start calls this once before building the skill rows; it sets every fixed field from the
    /// selected NPC.
    /// </summary>
    public void InitView()
    {
        m_ItemList.Clear();

        if (m_IsCanOperat == false)
        {
            m_DressUpBtn.interactable = false;
            m_EditNameBtn.interactable = false;
            m_RetractBtn.interactable = false;
            m_ExpulsionBtn.interactable = false;
        }

        Npc tatNpc = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId);
        m_NpcName.text = tatNpc.m_NpcName;
        m_Lv.text = "Lv." + tatNpc.m_Level;
        m_EnergyValue.text = (int)tatNpc.m_Energy + "/" + (int)Mathf.Round(tatNpc.m_MaxEnergy);
        m_BattleValue.text = (int)tatNpc.m_Combat + "";
        m_SpeedValue.text = (int)tatNpc.m_Speed + "";


        //经验条
        m_ExpProgess.fillAmount = 1;
        // Defaults to a full bar and a requirement of 0, which stay in place when no level entry
        // matches the NPC's level plus one.
        m_ExpTxt.text = tatNpc.m_Exp + "/" + 0;
        NpcLevelDefine levelData = new NpcLevelDefine();
        // Looks for the entry of the next level, so an NPC at level 3 reads the Level 4 entry and
        // uses its ExpRequired as the target.
        foreach (var item in FileDataManager.Instance.m_DictNpcLvData)
        {
            if (ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_Level + 1 == item.Value.Level)
            {
                levelData = item.Value;
                // Unity's Image clamps fillAmount to the range 0 to 1, so experience above the
                // requirement still shows a full bar.
                m_ExpProgess.fillAmount = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_Exp / levelData.ExpRequired;
                m_ExpTxt.text = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_Exp + "/" + levelData.ExpRequired;
                break;
            }
        }


        //贴图
        int[] iDressUpId = tatNpc.m_OutFit;
        Vector3[] tatColor = tatNpc.m_OutfitRGB;

        // Slots 8, 10, 9 and 5 of m_OutFit feed the face, hair, decoration and body images, and
        // the same indices of m_OutfitRGB give their tints. Both arrays must therefore hold at
        // least 11 entries and line up index for index.
        NpcOutfitDefine faceTab = FileDataManager.Instance.LoadDataByItemId<NpcOutfitDefine>(iDressUpId[8]);
        NpcOutfitDefine hairTab = FileDataManager.Instance.LoadDataByItemId<NpcOutfitDefine>(iDressUpId[10]);
        NpcOutfitDefine decorationsTab = FileDataManager.Instance.LoadDataByItemId<NpcOutfitDefine>(iDressUpId[9]);
        NpcOutfitDefine bodyTab = FileDataManager.Instance.LoadDataByItemId<NpcOutfitDefine>(iDressUpId[5]);

        // Each sprite is loaded from Texture/UI/Npc/<Part>/<PartName> and set as overrideSprite,
        // so the image's base sprite stays assigned.
        m_Face.overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Npc/" + faceTab.Part + "/" + faceTab.PartName);
        m_Hair.overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Npc/" + hairTab.Part + "/" + hairTab.PartName);
        m_Decoration.overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Npc/" + decorationsTab.Part + "/" + decorationsTab.PartName);
        m_Body.overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Npc/" + bodyTab.Part + "/" + bodyTab.PartName );

        // The vector's x, y and z are used straight as the red, green and blue channels in the 0
        // to 1 range, with alpha left at 1.
        m_Face.color = new Color(tatColor[8].x, tatColor[8].y, tatColor[8].z);
        m_Hair.color = new Color(tatColor[10].x, tatColor[10].y, tatColor[10].z);
        m_Decoration.color = new Color(tatColor[9].x, tatColor[9].y, tatColor[9].z);
        m_Body.color = new Color(tatColor[5].x, tatColor[5].y, tatColor[5].z);
    }

    /// <summary>
    /// Called through ReNameControls after an NPC rename, so it reads the name again instead of
    /// taking it as a parameter.
    /// </summary>
    public void RefreshName()
    {
        m_NpcName.text = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_NpcName;
    }

    public void ClickEditName()
    {
        Debug.Log("Edit Nmae");
        // Tag 1 tells ReNameViews that the confirm button renames the selected NPC, not the
        // player.
        ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Setting/ReName");
        ControlsBase<ReNameControls>.Instance.setTag(1);
    }

    /// <summary>
    /// Opens a Details dialog and visits every child transform by name: "title" gets the heading,
    /// and each "content" node gets three AttributeItem rows for energy, combat and speed, each
    /// showing its growth to two decimals and a description.
    /// </summary>
    public void ClickAttribute()
    {
        // Stats entries 0, 1 and 2 supply the energy, combat and speed descriptions, so the Stats
        // data needs at least three entries.
        List<StatsDataDefine> statsData = ConfigDataManager.Instance.LoadJson<StatsDataDefine>("Stats");

        Npc tatNpc = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId);
        GameObject dialog = ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/NpcInfo/Details");
        // If the dialog does not open, nothing is filled.
        if (dialog != null)
        {
            Transform[] txtArry = dialog.GetComponentsInChildren<Transform>();
            foreach (var item in txtArry)
            {
                switch (item.name)
                {
                    case "title":
                        item.GetComponent<Text>().text = "基础属性说明";
                        break;

                    case "content":
                        GameObject attrItemA = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/NpcInfo/AttributeItem"));
                        if (attrItemA != null)
                        {
                            attrItemA.transform.SetParent(item, false);
                            attrItemA.transform.Find("attribute").GetComponent<Text>().text = "精力:" + tatNpc.m_Energy;
                            attrItemA.transform.Find("growth").GetComponent<Text>().text = "成长:" + tatNpc.m_EnergyGrowth.ToString("f2");
                            attrItemA.transform.Find("description").GetComponent<Text>().text = statsData[0].StatsDescr;
                        }

                        GameObject attrItemB = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/NpcInfo/AttributeItem"));
                        if (attrItemB != null)
                        {
                            attrItemB.transform.SetParent(item, false);
                            attrItemB.transform.Find("attribute").GetComponent<Text>().text = "战力:" + tatNpc.m_Combat;
                            attrItemB.transform.Find("growth").GetComponent<Text>().text = "成长:" + tatNpc.m_CombatGrowth.ToString("f2");
                            attrItemB.transform.Find("description").GetComponent<Text>().text = statsData[1].StatsDescr;
                        }

                        GameObject attrItemC = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/NpcInfo/AttributeItem"));
                        if (attrItemC != null)
                        {
                            attrItemC.transform.SetParent(item, false);
                            attrItemC.transform.Find("attribute").GetComponent<Text>().text = "速度:" + tatNpc.m_Speed;
                            attrItemC.transform.Find("growth").GetComponent<Text>().text = "成长:" + tatNpc.m_SpeedGrowth.ToString("f2");
                            attrItemC.transform.Find("description").GetComponent<Text>().text = statsData[2].StatsDescr;
                        }


                        break;
                }
            }
        }

    }

    /// <summary>
    /// Uses the same Details dialog and adds one SkillItem per owned skill, matched against the
    /// skill table the same way as in Start.
    /// </summary>
    public void ClickSkill()
    {
        Npc tatNpc = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId);
        GameObject dialog = ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/NpcInfo/Details");
        if (dialog != null)
        {
            Transform[] txtArry = dialog.GetComponentsInChildren<Transform>();
            foreach (var item in txtArry)
            {
                switch (item.name)
                {
                    case "title":
                        item.GetComponent<Text>().text = "拥有技能说明";
                        break;

                    case "content":

                        foreach (var tatSkill in tatNpc.m_Skill)
                        {
                            foreach (var dataSkill in FileDataManager.Instance.m_DictSkillData)
                            {
                                if (tatSkill.Key == dataSkill.Value.SameSkill && tatSkill.Value == dataSkill.Value.CurrentSkillLevel)
                                {
                                    GameObject skillItem = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/NpcInfo/SkillItem"));
                                    skillItem.transform.SetParent(item.transform, false);
                                    skillItem.transform.Find("name").GetComponent<Text>().text = dataSkill.Value.SkillName;
                                    skillItem.transform.Find("lv").GetComponent<Text>().text = "Lv." + tatSkill.Value;
                                    skillItem.transform.Find("description").GetComponent<Text>().text = dataSkill.Value.Description;
                                    // The bar is skill experience divided by the matched level's
                                    // ExpRequired, cast to float first; 30 of 120 fills a quarter.
                                    // m_SkillExp needs an entry for every owned skill key.
                                    skillItem.transform.Find("fill").GetComponent<Image>().fillAmount = (float)tatNpc.m_SkillExp[tatSkill.Key] / dataSkill.Value.ExpRequired;
                                    break;
                                }
                            } 
                        }
                        break;
                }
            }
        }
    }


    public void ClickDressUp()
    {
        GameObject dressUp = ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/DressUp/DressUpView");
        if (dressUp != null)
        {
            // Sets the dress-up tag to 0 before calling Init and then RefreshView on the same
            // component.
            dressUp.GetComponent<DressUpView>().m_DressUpTag = 0;
            dressUp.GetComponent<DressUpView>().Init();
            dressUp.GetComponent<DressUpView>().RefreshView();
        }
    }


    public void ClickRetract()
    {
        // An NPC on a quest cannot be retracted; a tip is shown instead.
        if (ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_IsQuest == true)
        {
            ControlsBase<PopDialogControl>.Instance.popTipsDialog(ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_NpcName + "正在任务中...", null, null);
            return;
        }
        // GameView's edit id is set to this NPC before FurnitureRetract is called.
        GameView.Instance.m_EditId = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_npcID;
        GameView.Instance.FurnitureRetract();
    }

    //驱逐
    public void ClickExpulsion()
    {
        // An NPC on a quest cannot be expelled either.
        if (ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_IsQuest == true)
        {
            ControlsBase<PopDialogControl>.Instance.popTipsDialog(ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_NpcName + "正在任务中...", null, null);
            return;
        }


        // All expulsion work runs inside the callback passed as the confirmation dialog's first
        // action.
        ControlsBase<PopDialogControl>.Instance.popTipsDialog("是否驱逐" + ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_NpcName + "?\n(可能会受到惩罚)" ,
            ()=>
        {

            GameView.Instance.HideView();
  

            List<BanishLossDefine> banArry = ConfigDataManager.Instance.LoadJson<BanishLossDefine>("BanishLoss");

            // Builds running totals of LossWeight; weights 5, 3 and 2 give 5, 8 and 10, with a
            // total of 10.
            int sumWeight = 0;
            int[] weight = new int[banArry.Count];
            for (int i = 0; i < banArry.Count; i++)
            {
                weight[i] = sumWeight + banArry[i].LossWeight;
                sumWeight += banArry[i].LossWeight;
            }

            int num = 0;
            // rand falls in 0 to total minus 1, and the first entry whose running total is above
            // it wins, so rand 6 picks the second entry. With a total of 0, rand is 0, nothing
            // matches and num stays 0.
            int rand = UnityEngine.Random.Range(0, sumWeight);
            for (int i = 0; i < weight.Length; i++)
            {
                if (rand < weight[i])
                {
                    num = banArry[i].LossAmount;
                    break;
                }
            }

            // A loss of 0 shows only the no-loss tip, and the NPC is still removed below.
            if (num == 0)
            {
                ControlsBase<PopDialogControl>.Instance.popTipsDialog(ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_NpcName + "很生气,但没有任何损失", null, null);
            }
            else
            {
                //损失物品
                int itemCount = 0;
                List<int> itemList = new List<int>();
                // Candidates are backpack items with an id below 20000 and a positive count;
                // itemCount adds up their counts.
                foreach (var item in ControlsBase<BackpackControl>.Instance.getDictBackpack())
                {                    
                    if (item.Value > 0 && item.Key < 20000)
                    {
                        itemList.Add(item.Key);
                        itemCount += item.Value;
                    }
                }
                // Limits the loss to what is owned, so a roll of 5 with 3 qualifying items becomes
                // 3, and with none it becomes 0.
                if (itemCount <= num)
                {
                    num = itemCount;
                }

                RandomItem(num, itemList);

                //弹出界面
                GameObject dg = ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Expulsion/Expulsion");

                // Visits the Expulsion dialog by name: "content" gets the message, and under
                // "layout" each chosen item is subtracted from the backpack as its Materials_Item
                // row with icon and count is built.
                RectTransform[] trans = dg.GetComponentsInChildren<RectTransform>();

                foreach (RectTransform item in trans)
                {
                    if (item.name == "content")
                    {
                        item.GetComponent<Text>().text = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_NpcName + "很生气,借着酒劲大闹了一场,你损失了下列物品";

                    }
                    if (item.name == "layout")
                    {
                        foreach (var dc in m_ItemList)
                        {
                            ControlsBase<BackpackControl>.Instance.addBackpackItem(dc.Key, -dc.Value);

                            GameObject dcGo = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Quest/Materials_Item"));
                            dcGo.transform.SetParent(item.transform, false);


                            RectTransform[] con = dcGo.GetComponentsInChildren<RectTransform>();
                            foreach (var it in con)
                            {
                                switch (it.name)
                                {
                                    case "icon":
                                        it.GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Material/"+ dc.Key);
                                        break;
                                    case "num":
                                        it.GetComponent<Text>().text = "x" + dc.Value;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            //驱逐
            Npc tatNpc = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId);
            if (tatNpc == null)
            {
                return;
            }

            // Clears each floor cell the NPC's shape covers, keyed "x,y" from the grid start plus
            // the shape offset, but only where that cell still holds this NPC's id.
            for (int i = 0; i < tatNpc.m_Shape.Length; i++)
            {
                if (GameView.Instance.m_FloorGridData[((int)tatNpc.m_GridStartPos.x + (int)tatNpc.m_Shape[i].x) + "," + ((int)tatNpc.m_GridStartPos.y + (int)tatNpc.m_Shape[i].y)] == tatNpc.m_npcID)
                {
                    GameView.Instance.m_FloorGridData[((int)tatNpc.m_GridStartPos.x + (int)tatNpc.m_Shape[i].x) + "," + ((int)tatNpc.m_GridStartPos.y + (int)tatNpc.m_Shape[i].y)] = 0;
                }
            }

            // The NPC's object is destroyed and then its entry is removed from m_dictNpcObj.
            Destroy(ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).gameObject);
            ControlsBase<NpcControl>.Instance.m_dictNpcObj.Remove(ControlsBase<NpcControl>.Instance.m_SelectNpcId);

            // Logs the expulsion event and saves, after the grid, backpack and NPC dictionary have
            // changed.
            ControlsBase<StatisticControl>.Instance.CustomEvent("ExpulsionNpc", 1f);
            SaveDataManager.Instance.SaveDate();
        },null);
    }

    /// <summary>
    /// Adds one random candidate per recursive call until the counts in m_ItemList total num. A
    /// pick that would go above the backpack count is taken back, so that call just tries again.
    /// With num 2 and one candidate owned 3 times, the counts go 1, then 2, then the third call
    /// stops.
    /// </summary>
    private void RandomItem(int num,List<int> list)
    {
        //如果随机的物品数量大于等于总量,则退出
        int itemCount = 0;
        foreach (var item in m_ItemList)
        {
            itemCount += item.Value;
        }
        // Also ends at once when num is 0, which covers an empty candidate list because the cap
        // above then makes num 0.
        if (itemCount >= num)
        {
            return;
        }

        int rand = UnityEngine.Random.Range(0, list.Count);
        if (m_ItemList.ContainsKey(list[rand]))
        {
            m_ItemList[list[rand]] ++;
        }
        else
        {
            m_ItemList.Add(list[rand],1);
        }

        // Takes back a pick that asks for more of an item than the backpack holds.
        if (m_ItemList[list[rand]] > ControlsBase<BackpackControl>.Instance.getDictBackpack()[list[rand]])
        {
            m_ItemList[list[rand]] --;
        }

        RandomItem(num, list);
    }

}
