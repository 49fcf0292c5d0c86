/*
 * Runs a card draw. It picks a pending reward set for a single or multi draw, checks backpack
 * space, charges diamonds (100 for one draw, 900 otherwise), grants experience, then fills a
 * result popup while adding each reward to the backpack. Rewards keyed 150001 or above become new
 * NPC instances shown as Spine models, and the others are materials with icons. m_Npc lists the
 * shown models so they can be hidden while ClickDetail's popup is open and shown again when it
 * closes. Each draw ends by generating the reward set for the next draw and saving.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DrawCardView : ViewBase<DrawCardView> {

    /// <summary>
    /// NPC models in the current result popup; cleared at the start of each draw.
    /// </summary>
    List<GameObject> m_Npc = new List<GameObject>();

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void InitView() {

    }

    public void ClickDrawCard(int count = 1) {
        m_Npc.Clear();
        Dictionary<int, int> rewardList = new Dictionary<int, int>();
        
        // Reads the set prepared at the end of the previous draw and generates one now only if
        // none is pending.
        if (count == 1) {
            rewardList = DrawCardControl.Instance.getOnceReward();
        } else {
            rewardList = DrawCardControl.Instance.getRewardList();
        }
        
        if (rewardList == null || rewardList.Count <= 0) {//直接抽取
            rewardList = DrawCardControl.Instance.randomRewards(count);
        }

        // Space is checked before payment, so a full backpack costs nothing.
        if (!ControlsBase<BackpackControl>.Instance.CheckBackpackSpace(rewardList)) {
            //背包空间不足
            return;
        }

        // Any count other than 1 takes the 900-diamond multi path. Experience is the level
        // multiplied by 10 or by 100, so level 5 gains 50 or 500.
        if (count == 1) {
            if (!UserBaseInfoControl.Instance.addDiamond(-100)) {
                return;
            }
            StatisticControl.Instance.CustomEvent("ReduceDiamond_DrawCard", 100);
            // The list is read again from the control after payment, so the rewards granted are
            // the control's pending set.
            rewardList = DrawCardControl.Instance.getOnceReward();
            UserBaseInfoControl.Instance.addExp(UserBaseInfoControl.Instance.getLv() * 10);
            ViewBase<GameView>.Instance.RefreshView();
        } else {
            if (!UserBaseInfoControl.Instance.addDiamond(-900)) {
                return;
            }
            StatisticControl.Instance.CustomEvent("ReduceDiamond_DrawCard", 900);
            rewardList = DrawCardControl.Instance.getRewardList();
            UserBaseInfoControl.Instance.addExp(UserBaseInfoControl.Instance.getLv() * 100);
            ViewBase<GameView>.Instance.RefreshView();
        }
        GameObject obj = PopDialogControl.Instance.popSecPageDialog("Prefab/DrawCard/DrawCardResult");
        if (obj != null) {
            Transform[] transList = obj.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < transList.Length; i++) {
                // Only the first object named Content is filled; the break stops the search after
                // it.
                if (transList[i].name == "Content") {
                    foreach (KeyValuePair<int, int> kvp in rewardList) {
                        
                        GameObject item = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/DrawCard/DrawCardItem"));
                        item.transform.SetParent(transList[i], false);
                        item.transform.Find("num").GetComponent<Text>().text = "x" + kvp.Value;
                        // One NPC is created per reward entry whatever kvp.Value is. Its id comes
                        // from m_NpcTag, it is registered in m_dictNpcObj and added to the
                        // backpack under that id, and the tag is then raised so the next NPC gets
                        // a new id.
                        if (kvp.Key >= 150001) {
                            GameObject npc = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Npc/Npc"));
                            m_Npc.Add(npc);
                            npc.transform.SetParent(item.transform, false);
                            Npc tempNpc = npc.GetComponent<Npc>();
                            tempNpc.m_npcID = ControlsBase<NpcControl>.Instance.m_NpcTag;
                            tempNpc.m_IsInScene = false;
                            tempNpc.InitData();
                            ControlsBase<NpcControl>.Instance.m_dictNpcObj.Add(tempNpc.m_npcID, tempNpc);
                            //添加到背包中
                            ControlsBase<BackpackControl>.Instance.addBackpackItem(ControlsBase<NpcControl>.Instance.m_NpcTag, 1);
                            StatisticControl.Instance.CustomEvent("AddNpc", 1);
                            ControlsBase<NpcControl>.Instance.m_NpcTag++;
                            item.transform.Find("icon").gameObject.SetActive(false);
                            item.transform.Find("num").gameObject.SetActive(false);
                            // Removes the UpdataOrderInLayer component and sets every renderer
                            // under a Spine skeleton to sorting order 30002.
                            Destroy(npc.GetComponent<UpdataOrderInLayer>());
                            Transform[] npcTrans = npc.GetComponentsInChildren<Transform>();
                            for (int j = 0; j < npcTrans.Length; j++) {
                                if (npcTrans[j].GetComponent<Spine.Unity.SkeletonAnimation>() != null) {
                                    Renderer[] npcRenders = npcTrans[j].GetComponentsInChildren<Renderer>();
                                    for (int k = 0; k < npcRenders.Length; k++) {
                                        npcRenders[k].sortingOrder = 30002;
                                    }
                                }
                            }
                            // For NPCs the second argument is the NPC id, not a count; all models
                            // are hidden while the detail popup is open.
                            item.GetComponent<Button>().onClick.AddListener(delegate() { ClickDetail(kvp.Key, tempNpc.m_npcID); for (int n = 0; n < m_Npc.Count; n++) { m_Npc[n].gameObject.SetActive(false); } });
                        } else {
                            // The icon is looked up with the key "1-" followed by the material id,
                            // and the drawn count is added to the backpack and recorded in the
                            // statistics and schedule.
                            item.transform.Find("icon").GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>(ControlsBase<ItemControls>.Instance.getItemIconStr(1 + "-" + kvp.Key));
                            ControlsBase<BackpackControl>.Instance.addBackpackItem(kvp.Key, kvp.Value);

                            StatisticControl.Instance.CustomEvent("AddMaterial_DrawCard_" + kvp.Key, kvp.Value);
                            ControlsBase<SettingControl>.Instance.addMaterialSchedule(kvp.Key, kvp.Value);
                            item.GetComponent<Button>().onClick.AddListener(delegate() { ClickDetail(kvp.Key, kvp.Value); for (int n = 0; n < m_Npc.Count; n++) { m_Npc[n].gameObject.SetActive(false); } });
                        }
                        item.transform.Find("icon").GetComponent<Image>().SetNativeSize();
                    }
                    break;
                }
            }
        }
        
        //构造下次抽取的数据
        DrawCardControl.Instance.randomRewards(count);
        SaveDataManager.Instance.SaveDate();
    }

    void ClickDetail(int key, int value) {
        // value is the NPC id for keys at or above 150001 and a count otherwise. Both popups
        // re-show the NPC models in their close callback.
        if (key >= 150001) {
            // The selected id is set before the popup opens, so NpcInfoView.InitView shows this
            // NPC with operations turned off.
            ControlsBase<NpcControl>.Instance.m_SelectNpcId = value;
            GameObject obj = PopDialogControl.Instance.popSecPageDialog("Prefab/NpcInfo/NpcInfo", string.Empty, null, delegate() {
                for (int i = 0; i < m_Npc.Count; i++) {
                    m_Npc[i].gameObject.SetActive(true);
                }
            });
            obj.GetComponent<NpcInfoView>().m_IsCanOperat = false;
            obj.GetComponent<NpcInfoView>().InitView();
        } else {
            GameObject obj = PopDialogControl.Instance.popSecPageDialog("Prefab/Public/ItemDetail", string.Empty, null, delegate() {
                for (int i = 0; i < m_Npc.Count; i++) {
                    m_Npc[i].gameObject.SetActive(true);
                }
            });
            if (obj != null) {
                Transform trans = obj.transform.Find("background");
                trans.transform.Find("icon").GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>(ControlsBase<ItemControls>.Instance.getItemIconStr(1 + "-" + key));
                trans.transform.Find("icon").GetComponent<Image>().SetNativeSize();
                trans.transform.Find("num").GetComponent<Text>().text = "数量:" + value;
                trans.transform.Find("name").GetComponent<Text>().text = FileDataManager.Instance.LoadDataByItemId<MaterialsDataDefine>(key).Materials_CN;
                trans.transform.Find("content").GetComponent<Text>().text = "物品介绍 :\n  " + FileDataManager.Instance.LoadDataByItemId<MaterialsDataDefine>(key).Description;
                // The effect text is also filled from Description.
                trans.transform.Find("effect").GetComponent<Text>().text = "物品效果 :\n  " + FileDataManager.Instance.LoadDataByItemId<MaterialsDataDefine>(key).Description;
            }
        }
    }
}
