/*
 * Builds the backpack screen from the item-count dictionary held by BackpackControl. Init
 * registers RefreshView as that control's refresh callback and opens tab 0. Each refresh destroys
 * the layout's children, recreates the cells, and fills one cell for each item with a positive
 * count that matches the tab. The item's id range picks furniture, NPC or plain-item visuals.
 * Clicking a filled cell sends furniture and NPC ids to GameView for placement and other ids to a
 * detail dialog. On tab 0 a trailing cell offers one more slot for diamonds, after which the count
 * is saved and the view rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BackpackView : ViewBase<BackpackView>
{
    public GridLayoutGroup m_Layout;

    Dictionary<int, int> m_DictBackpackInfo;//背包数据
    List<GameObject> m_BackpackGrid;//背包格子
    /// <summary>
    /// Starts at -1 rather than 0 so that the first ClickTabBtn(0) from Init gets past the same-tab
    /// guard and actually builds the view.
    /// </summary>
    int m_Tag = -1;//0 全部 1 家具 2 动物 3 道具

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Init()
    {
        m_DictBackpackInfo = new Dictionary<int, int>();
        m_BackpackGrid = new List<GameObject>();
        // RefreshView is handed to BackpackControl as a delegate, so code holding that control can
        // rebuild this screen after the backpack data changes.
        ControlsBase<BackpackControl>.Instance.RefreshBackpackView = RefreshView;
        ClickTabBtn(0);
    }

    //刷新背包界面
    void RefreshView()
    {
        //将所有格子和物品的列表清空
        m_BackpackGrid.Clear();
        //提取背包的所有物品
        m_DictBackpackInfo = ControlsBase<BackpackControl>.Instance.getDictBackpack();

        //删除所有的背包格子和物品
        RectTransform[] childTransforms = m_Layout.GetComponentsInChildren<RectTransform>();
        // GetComponentsInChildren also returns m_Layout's own RectTransform, and it returns nested
        // children as well. Skipping the one named "Content" keeps the layout object itself, and
        // every other descendant, including items inside cells, is destroyed.
        for (int i = 0; i < childTransforms.Length; ++i)
        {
            if (childTransforms[i].name != "Content")
            {
                Object.Destroy(childTransforms[i].gameObject);
            }
        }

        //若当前为全选栏时，则生成玩家已解锁的所有格子数量
        if (m_Tag == 0)
        {
            // On tab 0, one empty cell is created for every unlocked slot before any item is
            // placed. Items then fill these cells from index 0 and unused ones stay empty.
            int gridNum = ControlsBase<UserBaseInfoControl>.Instance.getBackpackGridNum();
            for (int i = 0; i < gridNum; i++)
            {
                GameObject objGrid = Object.Instantiate<GameObject>(ResourcesLoad.Load<GameObject>("Prefab/Backpack/Backpack_Grid"));
                objGrid.transform.SetParent(m_Layout.transform, false);
                objGrid.transform.Find("LockBtn").gameObject.SetActive(false);
                m_BackpackGrid.Add(objGrid);//添加到背包格子列表中
            }
        }

        //将所有物品按格子填入,并将物品添加点击事件
        {
            int currGridIndex = 0;//当前格子索引
            foreach (KeyValuePair<int, int> item in m_DictBackpackInfo)
            {
                // This stops on every tab, not only tab 0. A filtered tab therefore shows at most
                // as many items as there are unlocked slots, counted over matching items only.
                if (currGridIndex >= ControlsBase<UserBaseInfoControl>.Instance.getBackpackGridNum())//当前已超过解锁的格子数量时，直接跳出
                {
                    break;
                }
                if (item.Value > 0)
                {
                    // Derives the icon category from the key's leading digits. A key longer than 5
                    // digits uses its first two digits, e.g. 123456 gives 12. Shorter keys use the
                    // first digit, e.g. 20015 gives 2. Only the plain-item branch below uses the
                    // result.
                    int tag = item.Key;
                    string keyStr = tag.ToString();
                    if (keyStr.Length > 5)
                    {
                        keyStr = keyStr.Substring(0, 2);
                        tag = int.Parse(keyStr);
                    }
                    else
                    {
                        keyStr = keyStr.Substring(0, 1);
                        tag = int.Parse(keyStr);
                    }
                    //筛选格子中的物品
                    if (m_Tag == 1)//家具类
                    {
                        // The furniture tab keeps ids of 10000000 and above, the range the display
                        // and click code below treat as furniture.
                        if (item.Key < 10000000)//家具类以外的物品时，直接跳过本次循环
                        {
                            continue;
                        }
                    }
                    // The animal tab keeps ids from 1000000 to 9999999, the adventurers.
                    if (m_Tag == 2)//动物类
                    {
                        // Together with the next check, this keeps only 7-digit ids, from 1000000
                        // up to 9999999, on the animal tab.
                        if (item.Key >= 10000000)
                        {
                            continue;
                        }
						else if(item.Key<1000000){
							continue;
						}
                    }
                    if (m_Tag == 3) //道具类
                    {
                        // The item tab keeps ids below 1000000, the materials and other items.
                        if (item.Key >= 1000000)
                        {
                            continue;
                        }
                    }

                    //生成该格子物品
                    if (m_Tag != 0)//全选下不用创建物品格
                    {
                        GameObject objGrid = Object.Instantiate<GameObject>(ResourcesLoad.Load<GameObject>("Prefab/Backpack/Backpack_Grid"));
                        objGrid.transform.SetParent(m_Layout.transform, false);
                        objGrid.transform.Find("LockBtn").gameObject.SetActive(false);
                        m_BackpackGrid.Add(objGrid);//添加到背包格子列表中
                    }
                    GameObject objItem = Object.Instantiate<GameObject>(ResourcesLoad.Load<GameObject>("Prefab/Backpack/Backpack_Item"));
                    objItem.transform.SetParent(m_BackpackGrid[currGridIndex].transform, false);

                    if (item.Key >= 10000000)//家具类
                    {
                        // Furniture keys are offset by 10000000, so subtracting it gives the
                        // furniture object id, e.g. 10000003 gives 3. That object's type is then
                        // used both for the craft data, which supplies the icon scale, and for the
                        // icon key "2-<type>".
                        int furnitureType = ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(item.Key - 10000000).m_furnitureType;
                        CraftDataDefine data = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine>(furnitureType);
                        objItem.transform.Find("icon").GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>(ControlsBase<ItemControls>.Instance.getItemIconStr(2 + "-" + furnitureType));
                        objItem.transform.Find("icon").GetComponent<Image>().SetNativeSize();
                        objItem.transform.Find("icon").GetComponent<Image>().transform.localScale = new Vector3(data.Zoom, data.Zoom);
                        objItem.transform.Find("num").gameObject.SetActive(false);
                    }
                    else if (item.Key >= 1000000)//动物类
                    {
                        objItem.transform.Find("icon").GetComponent<Image>().gameObject.SetActive(false);
                        // Animals are drawn as a full NPC prefab instead of a sprite, with the
                        // icon image hidden.
                        GameObject objNpc = Object.Instantiate<GameObject>(ResourcesLoad.Load<GameObject>("Prefab/Npc/NPC_01"));
                        objNpc.transform.localPosition = new Vector3(10, 0);
                        objNpc.transform.SetParent(objItem.transform, false);
                        objItem.transform.Find("num").GetComponent<Text>().text = ControlsBase<NpcControl>.Instance.GetNpcObj(item.Key).m_NpcName;
                        // Moving the name text to the last sibling draws it above the NPC. It is
                        // then hidden anyway.
                        objItem.transform.Find("num").SetAsLastSibling();
                        objItem.transform.Find("num").gameObject.SetActive(false);

                        // m_OutFit and m_OutfitRGB are read by the same index, so the colour array
                        // must be at least as long as the outfit array. Each outfit entry names a
                        // child part of the NPC prefab, which gets its sprite from the part folder
                        // and its colour from the matching vector.
                        int[] tempOutfit= ControlsBase<NpcControl>.Instance.GetNpcObj(item.Key).m_OutFit;
                        Vector3[] tempOutfitColor=ControlsBase<NpcControl>.Instance.GetNpcObj(item.Key).m_OutfitRGB;
                        for (int i = 0; i < tempOutfit.Length; i++)
                        {
                            NpcOutfitDefine outfit = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(tempOutfit[i]);
                            objNpc.transform.Find(outfit.Part).GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Npc/" + outfit.Part + "/" + outfit.PartName);
                            objNpc.transform.Find(outfit.Part).GetComponent<Image>().color = new Color(tempOutfitColor[i].x, tempOutfitColor[i].y, tempOutfitColor[i].z);
                        }
                    }
                    else//食物和素材类
                    {
                        // Plain items use the derived category, e.g. key 20015 gives the icon key
                        // "2-20015". The stack count is shown in the num text.
                        objItem.transform.Find("icon").GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>(ControlsBase<ItemControls>.Instance.getItemIconStr(tag + "-" + item.Key));
                        objItem.transform.Find("icon").GetComponent<Image>().SetNativeSize();
                        objItem.transform.Find("num").GetComponent<Text>().text = item.Value.ToString();
                        
                    }

                    // The lambda captures this local, so each cell's listener reports its own item
                    // id.
                    int currentItemCallbackId = item.Key;
                    m_BackpackGrid[currGridIndex].GetComponent<Button>().onClick.AddListener(() =>
                            {
                                ClickItem(currentItemCallbackId);
                            });
                    // Only items that were actually placed advance the index. Filtered-out and
                    // zero-count entries do not use up a cell.
                    currGridIndex++;
                }
            }
        }

        //生成解锁格子，在全选模式下最后一格生成解锁格子
        if (m_Tag == 0)
        {
            // The unlock cell is not added to m_BackpackGrid, so the layout-size check below does
            // not count it. Its LockBtn child is left as the prefab has it.
            GameObject objGrid = Object.Instantiate<GameObject>(ResourcesLoad.Load<GameObject>("Prefab/Backpack/Backpack_Grid"));
            objGrid.transform.SetParent(m_Layout.transform, false);
            objGrid.GetComponent<Button>().onClick.AddListener(() =>
           {
               ClickUnlockGrid();
           });

        }
        //格子少于5个时布局改变
        if (m_BackpackGrid.Count < 5)
        {
            m_Layout.childAlignment = TextAnchor.MiddleLeft;
            m_Layout.transform.localPosition = new Vector3(-322.5f, m_Layout.transform.localPosition.y);
        }
        else
        {
            m_Layout.childAlignment = TextAnchor.MiddleCenter;
            m_Layout.transform.localPosition = new Vector3(-360f, m_Layout.transform.localPosition.y);
        }
    }

    //解锁格子
    void ClickUnlockGrid()
    {
        // The price rises by 25 diamonds per slot above 15, e.g. 17 slots gives 50 + 2 * 25 = 100
        // diamonds.
        int unlockNum = ControlsBase<UserBaseInfoControl>.Instance.getBackpackGridNum() - 15;
        int diamond = 50 + unlockNum * 25;
        ControlsBase<PopDialogControl>.Instance.popTipsDialog("是否花费"+diamond +"钻石解锁?", () =>
                {
                    //扣除钻石，数量增长一个背包格子
                    //若玩家有解锁背包所需的钻石数时做操作
                    if (ControlsBase<UserBaseInfoControl>.Instance.addDiamond(-diamond))
                    {
                        ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceDiamond_UnlockBackpack", diamond);
						ControlsBase<UserBaseInfoControl>.Instance.setBackpackGridNum(ControlsBase<UserBaseInfoControl>.Instance.getBackpackGridNum() + 1);
						Util.Singleton<SaveDataManager>.Instance.SaveDate();
						RefreshView();
                    }
                    Debug.Log("sure");
                }, () =>
                {
                    Debug.Log("close");
                });
    }

    //点击物品获取物品详细信息
    void ClickItem(int itemId)
    {
        // Furniture and NPC clicks hide the backpack before GameView starts placing the object.
        // Furniture passes its id without the 10000000 offset, while NPCs pass the full id.
        if (itemId >= 10000000)//家具
        {
            this.gameObject.SetActive(false);
            ViewBase<GameView>.Instance.CreateFurniture(itemId - 10000000);
        }
        else if (itemId >= 1000000)//NPC
        {
            this.gameObject.SetActive(false);
            ViewBase<GameView>.Instance.CreateNpc(itemId);
        }
        else
        {
            //生成详细信息框
            int tag = itemId;
            // Unlike RefreshView, this always takes the first digit only, whatever the id's
            // length.
            string tagStr = tag.ToString();
            tagStr = tagStr.Substring(0, 1);
            tag = int.Parse(tagStr);
            if (tag == 1)//素材
            {
                GameObject obj = ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Public/ItemDetail");
                if (obj != null)
                {
                    Transform panel = obj.transform.Find("background");
                    panel.Find("icon").GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>(ControlsBase<ItemControls>.Instance.getItemIconStr(tag + "-" + itemId));
                    panel.Find("icon").GetComponent<Image>().SetNativeSize();
                    // The count is read from BackpackControl's dictionary at click time, not from
                    // the copy taken at the last refresh.
                    panel.Find("num").GetComponent<Text>().text = "数量:" + ControlsBase<BackpackControl>.Instance.getDictBackpack()[itemId];
                    MaterialsDataDefine data = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<MaterialsDataDefine>(itemId);
                    panel.Find("name").GetComponent<Text>().text = data.Materials_CN;
                    panel.Find("content").GetComponent<Text>().text = data.Description;
                }
            }
            else if (tag == 2)//家具和食物
            {
                // Category-2 ids are split by the craft data's Eatable value. A value of 2 is
                // handled as furniture, and anything else falls to the food dialog.
                if (Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine>(itemId).Eatable == 2)//家具类
                {
                    CraftDataDefine data = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine>(itemId);
                    this.gameObject.SetActive(false);
                    // Describes an owned, already completed item of this craft type and stores it
                    // as the edit info before CreateFurniture(0) is called. Location comes from
                    // the craft data's WallDecor value.
                    CreateInfo createInfo = new CreateInfo();
                    createInfo.Type = data.Item_ID;
                    createInfo.Time = 0;
                    createInfo.Location = data.WallDecor;
                    createInfo.isComplete = true;
                    createInfo.isHave = true;
                    ControlsBase<CreateControl>.Instance.setEditCreateInfo(createInfo);
                    ViewBase<GameView>.Instance.CreateFurniture(0);
                }
                else//食物类
                {
                    GameObject obj = ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Public/ItemDetail");
                    if (obj != null)
                    {
                        Transform panel = obj.transform.Find("background");
                        panel.Find("FoodImg").GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>(ControlsBase<ItemControls>.Instance.getItemIconStr(tag + "-" + itemId));
                        CraftDataDefine data = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine>(itemId);
                        panel.Find("title").GetComponent<Text>().text = data.Item_CN;
                        panel.Find("Content").GetComponent<Text>().text = data.Description;
                        panel.Find("Effect").GetComponent<Text>().text = "物品效果 :\n  " + data.Description;
                    }

                }
            }
        }
    }

    public void ClickTabBtn(int tag)
    {
        // Clicking the tab that is already shown does nothing, so the grid is not rebuilt
        // needlessly.
        if (tag == m_Tag)
        {
            return;
        }
        m_Tag = tag;
        RefreshView();
    }
    public void ClickClose()
    {
        this.gameObject.SetActive(false);
    }
}
