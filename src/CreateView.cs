/*
 * Drives the crafting screen, which has a recipe list filtered by tab, a detail popup for one
 * recipe and a row of production grids for jobs in progress. ClickTabBtn rebuilds the list from
 * data table 2. Clicking an entry runs ClickItem, which fills the shared fields m_TotalTime and
 * m_Num, and the popup's start button runs ClickCreate, which reads those same fields to check
 * costs and build a CreateInfo. Eatable 2 recipes close this view and pass the job to GameView for
 * placement. Other jobs go to CreateControl, and RefreshView rebuilds the grids from its job list
 * and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class CreateView : ViewBase<CreateView> {

    public GridLayoutGroup m_Layout;
    public GameObject[] m_Grid;
    public GameObject[] m_LockBtn;

    /// <summary>
    /// Tab currently shown; starting at -1 keeps the first ClickTabBtn(0) from being skipped by the
    /// same-tab check.
    /// </summary>
    private int m_Tag = -1;
    /// <summary>
    /// Snapshot of CreateControl's job list taken in RefreshView; ClickCreate reads its Count, so
    /// RefreshView must have run first, which Init ensures.
    /// </summary>
    private List<CreateInfo> m_CreateInfoList;
    /// <summary>
    /// Quantity chosen in the detail popup; ClickItem resets it to 1 and the slider listener
    /// changes it.
    /// </summary>
    private int m_Num = 1;
    /// <summary>
    /// Seconds for one unit of the open recipe, summed in ClickItem while m_Num is 1; callers
    /// multiply it by m_Num where a quantity applies.
    /// </summary>
    private int m_TotalTime = 0;

    void Start () {
        Init();
	}
	
	void Update () {
	
	}

    void OnEnable() {
    }

    void Init() {
        // Registers RefreshView as CreateControl's redraw callback, so the controller can rebuild
        // the grids when its jobs change.
        ControlsBase<CreateControl>.Instance.Init();
        ControlsBase<CreateControl>.Instance.RefreshCreateView = RefreshView;
        ClickTabBtn(0);
        RefreshView();
    }

    public void ClickTabBtn(int tag) {
        // Re-clicking the current tab keeps the existing list instead of rebuilding it.
        if (m_Tag == tag) {
            return;
        }
        m_Tag = tag;
        // GetComponentsInChildren includes the layout object itself, so only the node named
        // Content survives; every other entry from the previous tab is destroyed.
        RectTransform[] rect = m_Layout.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < rect.Length; i++) {
            if (rect[i].name != "Content") {
                Destroy(rect[i].gameObject);
            }
        }
        // Table 2 holds CraftDataDefine values. Tag 1 shows only Eatable == 1 recipes, and any
        // other tag shows all the rest.
        foreach (KeyValuePair<int,object> kvp in FileDataManager.Instance.m_DictAllFileData[2]) {
            CraftDataDefine craft = (CraftDataDefine)kvp.Value;
            if (m_Tag == 1) {
                if (craft.Eatable != 1) {
                    continue;
                }
            } else {
                if (craft.Eatable == 1) {
                    continue;
                }
            }
            
            GameObject obj = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Create/Create_Item"));
            obj.transform.SetParent(m_Layout.transform, false);
            RectTransform[] rects = obj.GetComponentsInChildren<RectTransform>();
            for (int i=0;i<rects.Length;i++) {
                switch (rects[i].name) {
                    // Instantiate appends "(Clone)" to the prefab name, so this case matches the
                    // entry's root object.
                    case "Create_Item(Clone)":
                        // craft is the foreach iteration variable, so each listener captures its
                        // own recipe.
                        rects[i].GetComponent<Button>().onClick.AddListener(delegate() { ClickItem(craft.Item_ID); });
                        break;
                    case "name":
                        rects[i].GetComponent<Text>().text = craft.Item_CN;
                        // The name text is filled but hidden, so each entry shows only its icon.
                        rects[i].gameObject.SetActive(false);
                        break;
                    case "icon":
                        rects[i].GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/CreateItem/" + craft.Item_ID);
                        rects[i].GetComponent<Image>().SetNativeSize();
                        // The Zoom scale is applied after SetNativeSize, so the icon is scaled
                        // from its sprite's pixel size.
                        rects[i].GetComponent<Image>().transform.localScale = new Vector3(craft.Zoom, craft.Zoom);
                        break;
                }
            }
        }
    }

    void RefreshView() {
        // Clears each grid's previous job object but keeps the grid and its lock button, which are
        // named with a 1-based index (m_Grid[0] keeps Grid_1 and LockBtn_1).
        for (int i = 0; i < m_Grid.Length; i++) {
            RectTransform[] rect = m_Grid[i].GetComponentsInChildren<RectTransform>();
            for (int j = 0; j < rect.Length; j++) {
                if (rect[j].name != "Grid_" + (i+1) && rect[j].name != "LockBtn_" + (i + 1)) {
                    Destroy(rect[j].gameObject);
                }
            }
        }

        // The first getCreateGridNum() lock buttons are hidden; for example, with 2 unlocked and 4
        // buttons, indices 0 and 1 are hidden and 2 and 3 are shown.
        for (int i = 0; i < m_LockBtn.Length; i++) {
            if (i < UserBaseInfoControl.Instance.getCreateGridNum()) {
                m_LockBtn[i].SetActive(false);
            } else {
                m_LockBtn[i].SetActive(true);
            }
        }

        // Cleared and refilled below, so the dictionary matches the grids just built; ClickCreate
        // uses its Count as the number of occupied grids.
        ControlsBase<CreateControl>.Instance.m_dictCreateObj.Clear();
        m_CreateInfoList = ControlsBase<CreateControl>.Instance.getCreateInfoList();
        for (int i=0;i<m_CreateInfoList.Count;i++) {
            GameObject obj = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Create/CreateProgress"));
            // Job i goes into grid i, so the job list must not be longer than m_Grid; ClickCreate
            // stops new jobs at 4.
            obj.transform.SetParent(m_Grid[i].transform, false);
            obj.GetComponent<CreateItem>().m_CreateId = m_CreateInfoList[i].Id;
            obj.GetComponent<CreateItem>().m_CreateInfo = m_CreateInfoList[i];
            obj.GetComponent<CreateItem>().RefreshCreate();
            ControlsBase<CreateControl>.Instance.AddCreateObj(m_CreateInfoList[i].Id, obj.GetComponent<CreateItem>());
        }
        SaveDataManager.Instance.SaveDate();
    }

    public void ClickUnlockGrid(int index) {
        // Only the next locked grid can be bought: the index must equal the number already
        // unlocked.
        if (index == UserBaseInfoControl.Instance.getCreateGridNum()) {
            int diamond = 200;
            // Price by index: 1 costs 200, 2 costs 400 and 3 costs 600 diamonds; any other index
            // keeps the 200 default.
            switch (index) {
                case 1:
                    diamond = 200;
                    break;
                case 2:
                    diamond = 400;
                    break;
                case 3:
                    diamond = 600;
                    break;
            }
            PopDialogControl.Instance.popTipsDialog("是否花费" + diamond + "钻石解锁?", delegate() {
                // addDiamond reports success; when it fails, the grid count, save and view stay
                // unchanged.
                if (UserBaseInfoControl.Instance.addDiamond(-diamond)) {
                    StatisticControl.Instance.CustomEvent("ReduceDiamond_UnlockCreate", diamond);
                    // Raising the count and then running RefreshView hides the lock button that
                    // was just bought.
                    UserBaseInfoControl.Instance.setCreateGridNum(UserBaseInfoControl.Instance.getCreateGridNum() + 1);
                    SaveDataManager.Instance.SaveDate();
                    RefreshView();
                }
                Debug.Log("sure");
            }, delegate() {
                Debug.Log("close");
            });
        } else {
            PopDialogControl.Instance.popTipsDialog("请先解锁前面的格子");
        }
    }

    public void ClickItem(int ind) {
        // These fields carry over from the previous popup, so they are reset before the totals are
        // rebuilt.
        m_Num = 1;
        m_TotalTime = 0;
        GameObject obj = PopDialogControl.Instance.popSecPageDialog("Prefab/Create/CreateDetail");
        if (obj != null) {
            Transform trans = obj.transform.Find("background");
            CraftDataDefine craft= FileDataManager.Instance.LoadDataByItemId<CraftDataDefine>(ind);
            
            trans.Find("name").GetComponent<Text>().text = craft.Item_CN;
            trans.Find("icon").GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/CreateItem/" + craft.Item_ID);
            trans.Find("icon").GetComponent<Image>().SetNativeSize();
            trans.Find("icon").transform.localScale = new Vector3(craft.Zoom,craft.Zoom);
            trans.Find("content").GetComponent<Text>().text = craft.Description;
            // Listener for the start button; it passes the recipe id to ClickCreate, which uses
            // the m_Num and m_TotalTime left by this popup.
            trans.Find("StartCreate").GetComponent<Button>().onClick.AddListener(delegate() { ClickCreate(craft.Item_ID); });
            ItemStruct[] items = ItemControls.Instance.getItemInfos(craft.Materials);
            // The popup has four material rows, MaterialName_1 to MaterialName_4; rows beyond the
            // recipe's materials are hidden.
            for (int i=0;i<4;i++) {
                if (i<items.Length) {
                    int key = items[i].id;
                    string keyStr = key.ToString();
                    // The first digit of the material id selects the data table, so an id such as
                    // 120003 reads table 1.
                    keyStr = keyStr.Substring(0, 1);
                    key = int.Parse(keyStr);
                    trans.Find("MaterialName_"+(i+1)).GetComponent<Text>().text = ((MaterialsDataDefine)FileDataManager.Instance.m_DictAllFileData[key][items[i].id]).Materials_CN + " x " + items[i].nums;
                    MaterialsDataDefine material = FileDataManager.Instance.LoadDataByItemId<MaterialsDataDefine>(items[i].id);
                    // Adds this material's share of the single-unit time, for example time 30 with
                    // 2 needed adds 60 seconds.
                    m_TotalTime += material.time * items[i].nums * m_Num;
                } else {
                    trans.Find("MaterialName_" + (i + 1)).gameObject.SetActive(false);
                }
            }
            // The price is 30% of the seconds, truncated; 250 seconds gives 75. ClickCreate
            // charges and checks the same formula.
            trans.Find("price").GetComponent<Text>().text = ((int)(m_TotalTime * 0.3f)).ToString();
            trans.Find("time").GetComponent<Text>().text = "所需时间:" + TimeUtil.GetSecondString(m_TotalTime);
            // Eatable 2 recipes show the price and no quantity slider; all other recipes hide the
            // price and coin and use the slider to choose m_Num.
            if (craft.Eatable == 2) {
                trans.Find("numBar").GetComponent<Scrollbar>().gameObject.SetActive(false);
                trans.Find("bar").GetComponent<Image>().gameObject.SetActive(false);
                trans.Find("num").GetComponent<Text>().gameObject.SetActive(false);
                trans.Find("Text").GetComponent<Text>().gameObject.SetActive(false);
            } else {
                trans.Find("price").GetComponent<Text>().gameObject.SetActive(false);
                trans.Find("coin").GetComponent<Image>().gameObject.SetActive(false);
                trans.Find("numBar").GetComponent<Scrollbar>().onValueChanged.AddListener(delegate(float x) {
                    // The fill image follows the slider position.
                    trans.Find("numBar").GetComponent<Image>().fillAmount = x;
                    // The cap starts at the recipe's Limit and falls to how many units each held
                    // material covers, using integer division: holding 7 with 2 needed allows 3.
                    int limit = craft.Limit;
                    //物品数量最多
                    ItemStruct[] itemsInTime = ItemControls.Instance.getItemInfos(craft.Materials);
                    for (int i = 0; i < itemsInTime.Length; i++) {
                        if (!BackpackControl.Instance.getDictBackpack().ContainsKey(itemsInTime[i].id)) {
                            // A missing material pins the quantity to 1 and stops the loop before
                            // the rows are relabelled.
                            limit = 1;
                            m_Num = 1;
                            trans.Find("num").GetComponent<Text>().text = "1";
                            break;
                        } else {
                            int materialLimit = BackpackControl.Instance.getDictBackpack()[itemsInTime[i].id] / itemsInTime[i].nums;
                            if (limit > materialLimit) {
                                limit = materialLimit;
                            }
                        }
                        // The slider fraction scales the cap, with a floor of 1; for a cap of 3
                        // and x of 0.5, the quantity is 1. This and the labels below run once for
                        // each material processed, so the last one reached sets the values shown.
                        m_Num = (int)(limit * x);
                        if (m_Num <= 0) {
                            m_Num = 1;
                        }
                        trans.Find("num").GetComponent<Text>().text = m_Num.ToString();

                        ItemStruct[] items2 = ItemControls.Instance.getItemInfos(craft.Materials);
                        for (int j = 0; j < 4; j++) {
                            if (j < items2.Length) {
                                int key = items2[j].id;
                                string keyStr = key.ToString();
                                keyStr = keyStr.Substring(0, 1);
                                key = int.Parse(keyStr);
                                trans.Find("MaterialName_" + (j + 1)).GetComponent<Text>().text = ((MaterialsDataDefine)FileDataManager.Instance.m_DictAllFileData[key][items2[j].id]).Materials_CN + " x " + items2[j].nums * m_Num;
                            } else {
                                trans.Find("MaterialName_" + (j + 1)).gameObject.SetActive(false);
                            }
                        }
                        // The displayed time is the single-unit time multiplied by the chosen
                        // quantity.
                        trans.Find("time").GetComponent<Text>().text = "所需时间:" + TimeUtil.GetSecondString(m_TotalTime * m_Num);
                    }
                });
            }
        }
    }

    public void ClickCreate(int ind) {
        // Occupied grids are compared with unlocked grids before anything else, so new jobs never
        // go beyond the bought grids.
        if (ControlsBase<CreateControl>.Instance.m_dictCreateObj.Count >= ControlsBase<UserBaseInfoControl>.Instance.getCreateGridNum()) {
            PopDialogControl.Instance.popTipsDialog("制造空间不足,请先解锁");
            return;
        }

        if (m_CreateInfoList.Count >= 4) {
            PopDialogControl.Instance.popTipsDialog("制造空间不足");
            return;
        }

        CraftDataDefine craft = FileDataManager.Instance.LoadDataByItemId<CraftDataDefine>(ind);
        if (craft.Eatable == 2) {
            // For Eatable 2, coins must cover the same 30% price shown in the popup, and at least
            // one backpack slot must be free.
            if (ControlsBase<UserBaseInfoControl>.Instance.getCoins() < (m_TotalTime * 0.3f)) {
                PopDialogControl.Instance.popTipsDialog("金币不足!");
                return;
            }
            if ((UserBaseInfoControl.Instance.getBackpackGridNum() - BackpackControl.Instance.getDictBackpack().Count) < 1 ) {
                PopDialogControl.Instance.popTipsDialog("背包空间不足,请清理背包");
                return;
            }
        }
        ItemStruct[] itemsInTime = ItemControls.Instance.getItemInfos(craft.Materials);
        // Starts false and becomes true only while each material covers nums multiplied by m_Num;
        // the first missing or short material ends the loop as false, and an empty material list
        // also stays false.
        bool isEnough = false;
        for (int i = 0; i < itemsInTime.Length; i++) {
            if (!BackpackControl.Instance.getDictBackpack().ContainsKey(itemsInTime[i].id)) {
                isEnough = false;
                break;
            }
            if (BackpackControl.Instance.getDictBackpack()[itemsInTime[i].id] >= (itemsInTime[i].nums*m_Num)) {
                isEnough = true;
            } else {
                isEnough = false;
                break;
            }
        }
        if (isEnough) {
            // Amounts needed for the chosen quantity, keyed by material id; Dictionary.Add throws
            // if the recipe lists the same id twice.
            Dictionary<int, int> materialList = new Dictionary<int,int>();
            for (int i = 0; i < itemsInTime.Length; i++) {
                materialList.Add(itemsInTime[i].id, (itemsInTime[i].nums * m_Num));
            }
            ControlsBase<SettingControl>.Instance.addCreateSchedule(craft.Item_ID, 1);
            if (craft.Eatable == 2) {
                // The Eatable 2 path stores the 30% price under key 280002 as well, hides this
                // view and passes a CreateInfo with no Id or StartTime to CreateControl for
                // GameView to place.
                materialList.Add(280002, (int)(m_TotalTime * 0.3f));
                //创建壁饰物品
                gameObject.SetActive(false);
                CreateInfo info = new CreateInfo();
                info.Type = craft.Item_ID;
                info.Time = m_TotalTime * m_Num;
                info.num = m_Num;
                info.Location = craft.WallDecor;
                info.MaterialList = JsonUtility.ToJson(new Serialization<int, int>(materialList));
                ControlsBase<CreateControl>.Instance.setEditCreateInfo(info);
                ViewBase<GameView>.Instance.CreateFurniture(0);
            } else {
                //创建食物
                CreateInfo info = new CreateInfo();
                // Other jobs take their Id from m_CreateTag, which is raised after AddCreate so
                // the next job gets a new Id. RefreshView then redraws the grids from the updated
                // list.
                info.Id = ControlsBase<CreateControl>.Instance.m_CreateTag;
                info.Type = craft.Item_ID;
                info.Time = m_TotalTime * m_Num;
                info.num = m_Num;
                info.StartTime = TimeUtil.GetTimeStamp(true);
                info.MaterialList = JsonUtility.ToJson(new Serialization<int, int>(materialList));
                ControlsBase<GuideControl>.Instance.addGuideRecord("3-2-0-1");
                ControlsBase<CreateControl>.Instance.AddCreate(info);
                ControlsBase<CreateControl>.Instance.m_CreateTag++;
                RefreshView();
            }
        } else {
            // Shortage path for one unit: lackList holds how much of each material is missing, and
            // materialList holds what the backpack can supply. For example, needing 5 while
            // holding 3 gives lack 2 and supply 3, and a material not held gives lack 5 and supply
            // 0.
            Dictionary<int, int> materialList = new Dictionary<int, int>();
            Dictionary<int, int> lackList = new Dictionary<int, int>();
            for (int i = 0; i < itemsInTime.Length; i++) {
                if (!BackpackControl.Instance.getDictBackpack().ContainsKey(itemsInTime[i].id)) {
                    lackList.Add(itemsInTime[i].id, itemsInTime[i].nums);
                    materialList.Add(itemsInTime[i].id, (itemsInTime[i].nums - lackList[itemsInTime[i].id]));
                } else {
                    if (BackpackControl.Instance.getDictBackpack()[itemsInTime[i].id] - itemsInTime[i].nums < 0) {
                        lackList.Add(itemsInTime[i].id, itemsInTime[i].nums-BackpackControl.Instance.getDictBackpack()[itemsInTime[i].id]);
                        materialList.Add(itemsInTime[i].id, (itemsInTime[i].nums - lackList[itemsInTime[i].id]));
                    } else {
                        materialList.Add(itemsInTime[i].id, (itemsInTime[i].nums));
                    }
                }
            }

            string content = string.Empty;
            int diamond = 0;
            foreach (KeyValuePair<int,int> kvp in lackList) {
                MaterialsDataDefine lackItem = FileDataManager.Instance.LoadDataByItemId<MaterialsDataDefine>(kvp.Key);
                // The diamond cost is each missing count multiplied by that material's Price,
                // summed; 2 missing at Price 10 costs 20.
                diamond += (lackItem.Price * kvp.Value);
                content += "缺少" + lackItem.Materials_CN + "x" + kvp.Value + ",";
            }
            // Recipes that are not Eatable 2 only get a tip to go gathering, and no job is
            // created.
            if (craft.Eatable != 2) {
                PopDialogControl.Instance.popTipsDialog(content + "请前往采集!");
            } else {
                content += "是否花费" + diamond + "钻石补齐?";
                PopDialogControl.Instance.popTipsDialog(content, delegate() {
                    // The confirm callback compares the diamond balance with the cost and stops
                    // with a tip when it is too low.
                    if ((UserBaseInfoControl.Instance.getDiamond() - diamond) < 0) {
                        PopDialogControl.Instance.popTipsDialog("钻石不足,请充值");
                        return;
                    }
                    StatisticControl.Instance.CustomEvent("ReduceDiamond_Material", diamond);
                    ControlsBase<SettingControl>.Instance.addCreateSchedule(craft.Item_ID, 1);
                    if (craft.Eatable == 2) {
                        // The diamond cost is recorded under key 280001 and the 30% price under
                        // 280002. The Time here is m_TotalTime without the m_Num factor.
                        materialList.Add(280001, diamond);
                        materialList.Add(280002, (int)(m_TotalTime * 0.3f));
                        //创建壁饰物品
                        gameObject.SetActive(false);
                        CreateInfo info = new CreateInfo();
                        info.Type = craft.Item_ID;
                        info.Time = m_TotalTime;
                        info.num = m_Num;
                        info.Location = craft.WallDecor;
                        info.MaterialList = JsonUtility.ToJson(new Serialization<int, int>(materialList));
                        ControlsBase<CreateControl>.Instance.setEditCreateInfo(info);
                        ViewBase<GameView>.Instance.CreateFurniture(0);
                    } else {
                        //创建食物
                        CreateInfo info = new CreateInfo();
                        info.Id = ControlsBase<CreateControl>.Instance.m_CreateTag;
                        info.Type = craft.Item_ID;
                        info.Time = m_TotalTime;
                        info.num = m_Num;
                        info.StartTime = TimeUtil.GetTimeStamp(true);
                        info.MaterialList = JsonUtility.ToJson(new Serialization<int, int>(materialList));
                        ControlsBase<GuideControl>.Instance.addGuideRecord("3-2-0-1");
                        ControlsBase<CreateControl>.Instance.AddCreate(info);
                        ControlsBase<CreateControl>.Instance.m_CreateTag++;
                        RefreshView();
                    }
                });
            }
        }
    }
    void LackItem(int id) {
        // The first digit of the id picks the table: 1 reads the materials table and asks the
        // player to gather, and any other digit reads that table as a craft recipe and asks the
        // player to craft it first.
        int key = id;
        string keyStr = key.ToString();
        keyStr = keyStr.Substring(0, 1);
        key = int.Parse(keyStr);
        if (key == 1) {
            PopDialogControl.Instance.popTipsDialog(((MaterialsDataDefine)FileDataManager.Instance.m_DictAllFileData[key][id]).Materials_CN + "不足,请前往采集!");
        } else {
            PopDialogControl.Instance.popTipsDialog(((CraftDataDefine)FileDataManager.Instance.m_DictAllFileData[key][id]).Item_CN + "不足,请先制造!");
        }
    }

    public void ClickClose() {
        // Only hides the view; grids and callbacks stay in place for the next time it is shown.
        gameObject.SetActive(false);
    }
}
