/*
 * Runs the tavern's main screen. Start initialises the controls, then either reads the save or
 * builds a new player, builds the grids, spawns and places every furniture piece and adventurer
 * marked as in the scene, and fills the header and portrait. Several "x,y"-keyed dictionaries hold
 * the cell positions and the occupancy for the floor, rug and wall layers; placement, FindFreeCell
 * and ClearCells all share them. Update turns a held, unmoved touch into a long press. Edit mode
 * starts at EnterEdit and ends through ClickConfirm, ClickCancel or FurnitureRetract; each of
 * these calls ExitEdit, which saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏主界面：开始时读取存档或新建玩家，生成地图格子、家具和冒险者；顶栏与头像；长按与编辑模式
/// </summary>
public class GameView : ViewBase<GameView>
{
    //地板的列范围(x)、行范围(y)与墙壁的行范围
    public static Vector2 row;
    public static Vector2 col;
    /// <summary>
    /// Wall rows run from 0 to half the floor row count minus one; InitMap sets it.
    /// </summary>
    public static Vector2 wallCol;

    /// <summary>
    /// Parent of every spawned piece and adventurer; the grid positions are local to it.
    /// </summary>
    public GameObject m_Map;

    public Text m_Lv;
    public Image m_ExpFill;
    public Text m_Coins;
    public Text m_Diamond;

    public Image m_Face;
    public Image m_Hair;
    public Image m_Decoration;
    public Image m_Body;

    public GameObject m_EditBar;
    public GameObject m_NpcOperate;
    public GameObject m_SecPage;
    public GameObject m_Backpack;
    public GameObject m_ProgressView;

    [HideInInspector]
    public bool m_isTouchDown;
    /// <summary>
    /// Set once the pointer has moved more than 5 px on either axis since the press, and it stays
    /// set until the next press.
    /// </summary>
    [HideInInspector]
    public bool m_IsMove;
    /// <summary>
    /// While set, a press picks no long-press target.
    /// </summary>
    [HideInInspector]
    public bool m_IsEditMode;
    [HideInInspector]
    public bool m_IsTouchNpc;
    /// <summary>
    /// Furniture is looked up by this id first; if no piece matches, it is treated as an adventurer
    /// id.
    /// </summary>
    [HideInInspector]
    public int m_EditId;

    //"x,y" 对应格子在 m_Map 中的位置（格子左下角，每格 30）
    public Dictionary<string, Vector3> m_FloorGridPos = new Dictionary<string, Vector3>();
    /// <summary>
    /// Bottom-left corners of wall cells; wall row 0 sits just above floor row 0.
    /// </summary>
    public Dictionary<string, Vector3> m_WallGridPos = new Dictionary<string, Vector3>();
    //"x,y" 对应格子上的物品 Id，0 为空
    public Dictionary<string, int> m_FloorGridData = new Dictionary<string, int>();
    /// <summary>
    /// The rug layer is kept separate from the floor, so a rug and a piece can share a cell.
    /// </summary>
    public Dictionary<string, int> m_RugGridData = new Dictionary<string, int>();
    public Dictionary<string, int> m_WallGridData = new Dictionary<string, int>();

    private Vector3 m_TouchStartPos;
    private float m_TouchTime;
    /// <summary>
    /// The adventurer or piece being long-pressed; null when nothing is pending.
    /// </summary>
    private MonoBehaviour m_TouchTarget;
    //编辑开始时的格子位置，取消时放回
    private Vector2 m_EditStartPos;
    //正在编辑的是刚制造的新家具
    private bool m_IsNewCreate;

    void Start()
    {
        // Controls are initialised before NewPlayer runs, because NewPlayer writes into
        // UserBaseInfoControl and FurnitureControl.
        Util.Singleton<UpdateManager>.Instance.CheckRes();
        Util.Singleton<FileDataManager>.Instance.Init();
        ControlsBase<UserBaseInfoControl>.Instance.Init();
        ControlsBase<SettingControl>.Instance.Init();
        ControlsBase<BackpackControl>.Instance.Init();
        ControlsBase<CreateControl>.Instance.Init();
        ControlsBase<DrawCardControl>.Instance.Init();
        ControlsBase<GuideControl>.Instance.Init();
        ControlsBase<QuestControl>.Instance.Init();
        ControlsBase<QuickenControl>.Instance.Init();
        ControlsBase<ReNameControls>.Instance.Init();
        ControlsBase<ItemControls>.Instance.Init();
        ControlsBase<EventControl>.Instance.Init();
        ControlsBase<StatisticControl>.Instance.Init();
        ControlsBase<AdControl>.Instance.Init();

        // ReadData returning false means there is no save, so a new player is built.
        bool isNew = !Util.Singleton<SaveDataManager>.Instance.ReadData();
        if (isNew)
        {
            NewPlayer();
        }
        // InitMap reads the map ranges from UserBaseInfoControl, so it must follow the read or
        // NewPlayer.
        InitMap();

        // Every piece is made before any is placed, because a piece on a desktop marks the desktop
        // of the piece under it.
        List<Furniture> furnitures = new List<Furniture>();
        foreach (Furniture data in ControlsBase<FurnitureControl>.Instance.GetAllFurnitureObj())
        {
            if (data.m_IsInScene)
            {
                furnitures.Add(SpawnFurniture(data));
            }
        }
        foreach (Furniture furniture in furnitures)
        {
            PlaceFurniture(furniture);
        }
        foreach (Npc data in ControlsBase<NpcControl>.Instance.GetAllNpcObj())
        {
            if (data.m_IsInScene)
            {
                // Adventurers are placed after the furniture and write their ids into the same
                // floor cells.
                PlaceNpc(SpawnNpc(data));
            }
        }

        RefreshView();
        RefreshHead();
        if (isNew)
        {
            // A new player is saved at once, so the next start finds a save.
            Util.Singleton<SaveDataManager>.Instance.SaveDate();
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_isTouchDown = true;
            m_IsMove = false;
            m_TouchStartPos = Input.mousePosition;
            m_TouchTime = 0f;
            // Only a press that starts outside edit mode can become a long press.
            m_TouchTarget = m_IsEditMode ? null : GetTouchTarget();
        }
        if (!Input.GetMouseButton(0))
        {
            m_isTouchDown = false;
            m_TouchTarget = null;
            // Releasing the button drops any pending long press.
            return;
        }
        Vector3 moved = Input.mousePosition - m_TouchStartPos;
        if (Mathf.Abs(moved.x) > 5f || Mathf.Abs(moved.y) > 5f)
        {
            m_IsMove = true;
        }
        // With no target, or after the pointer has moved, this touch makes no progress toward a
        // long press.
        if (m_TouchTarget == null || m_IsMove)
        {
            return;
        }

        //长按一秒
        m_TouchTime += Time.deltaTime;
        Npc npc = m_TouchTarget as Npc;
        Furniture furniture = m_TouchTarget as Furniture;
        // GetTouchTarget returns only adventurers or furniture, so one of the two casts succeeds.
        Image touchTime = npc != null ? npc.m_TouchTime : furniture.m_TouchTime;
        touchTime.gameObject.SetActive(true);
        // The fill equals the seconds held, so the ring is full after one second.
        touchTime.fillAmount = m_TouchTime;
        if (m_TouchTime >= 1f)
        {
            // Clearing the target makes the long press fire only once per touch.
            m_TouchTarget = null;
            if (npc != null)
            {
                npc.onClickLongPress();
            }
            else
            {
                furniture.onClickLongPress();
            }
        }
    }

    //新玩家：初始数值、每个部位的第一件白色装扮，墙上一扇门
    void NewPlayer()
    {
        UserBaseInfoControl user = ControlsBase<UserBaseInfoControl>.Instance;
        // The user id is the current timestamp as text.
        user.setUserId(TimeUtil.GetTimeStamp(false).ToString());
        user.setName("酒馆老板");
        user.setCoins(1000);
        user.setDiamond(500);
        user.setLv(1);
        user.setExp(0);
        user.setBackpackGridNum(15);
        user.setCreateGridNum(1);

        // There are 11 outfit slots indexed by item Type; the first item listed for each Type is
        // taken, and 0 marks a slot still unset.
        int[] outfit = new int[11];
        Vector3[] outfitRGB = new Vector3[11];
        foreach (NpcOutfitDefine item in Util.Singleton<ConfigDataManager>.Instance.LoadJson<NpcOutfitDefine>("AdventurersOutfit"))
        {
            if (outfit[item.Type] == 0)
            {
                outfit[item.Type] = item.Item_ID;
                outfitRGB[item.Type] = Vector3.one;
            }
        }
        user.setOutfit(outfit);
        user.setOutfitRGB(outfitRGB);

        // Id 0 marks a free cell, so the door takes 1 and the next piece 2.
        Furniture door = new Furniture();
        // Type 0 is the door, which FurnitureRetract refuses to take back.
        door.m_furnitureID = 1;
        door.m_furnitureType = 0;
        // Any location type other than 2 is placed on the wall grid.
        door.m_LocationType = 1;
        // Wall cell x = -2, row 0; the map's x range must include -2, or PlaceFurniture's key
        // lookup fails.
        door.m_InWallGridEndPos = new Vector2(-2, 0);
        door.m_IsComplete = true;
        ControlsBase<FurnitureControl>.Instance.m_dictFurnitureObj.Add(door.m_furnitureID, door);
        // m_FurnitureTag is the next id to hand out; CreateFurniture takes it and increments it.
        ControlsBase<FurnitureControl>.Instance.m_FurnitureTag = door.m_furnitureID + 1;
    }

    //地图格子：地板在上，行号向下增加；墙壁在地板之上，行号向上增加
    void InitMap()
    {
        GamePos mapRow = ControlsBase<UserBaseInfoControl>.Instance.getMapRow();
        GamePos mapCol = ControlsBase<UserBaseInfoControl>.Instance.getMapCol();
        // row holds mapRow, the x range, and col holds mapCol, the y range.
        row = new Vector2(mapRow.x, mapRow.y);
        col = new Vector2(mapCol.x, mapCol.y);
        // Uses integer halving, e.g. mapCol 0..7 gives (7 - 0 + 1) / 2 - 1 = 3, so wall rows 0..3.
        wallCol = new Vector2(0, (mapCol.y - mapCol.x + 1) / 2 - 1);

        // Clearing first lets InitMap run again without Add throwing on duplicate keys.
        m_FloorGridPos.Clear();
        m_WallGridPos.Clear();
        m_FloorGridData.Clear();
        m_RugGridData.Clear();
        m_WallGridData.Clear();
        for (int x = mapRow.x; x <= mapRow.y; x++)
        {
            for (int y = mapCol.x; y <= mapCol.y; y++)
            {
                // y grows downward, e.g. "2,3" sits at (60, -90).
                m_FloorGridPos.Add(x + "," + y, new Vector3(x * 30, -y * 30));
                m_FloorGridData.Add(x + "," + y, 0);
                m_RugGridData.Add(x + "," + y, 0);
            }
            // The drag checks a piece's whole footprint once its anchor is on the bottom row, so
            // the rows below the floor exist too, taken (-1).
            for (int y = mapCol.y + 1; y <= mapCol.y + 3; y++)
            {
                m_FloorGridData.Add(x + "," + y, -1);
                m_RugGridData.Add(x + "," + y, -1);
            }
            for (int y = 0; y <= (int)wallCol.y; y++)
            {
                // For example, "1,2" sits at (30, 90).
                m_WallGridPos.Add(x + "," + y, new Vector3(x * 30, 30 + y * 30));
                m_WallGridData.Add(x + "," + y, 0);
            }
        }
    }

    static string Key(Vector2 cell)
    {
        // The casts truncate toward zero, e.g. (2.7, -1.2) gives "2,-1".
        return (int)cell.x + "," + (int)cell.y;
    }

    //由存档数据生成场景里的家具
    Furniture SpawnFurniture(Furniture data)
    {
        GameObject go = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Furniture/Furniture"));
        go.name = "Furniture_" + data.m_furnitureID;
        go.transform.SetParent(m_Map.transform, false);
        Furniture furniture = go.GetComponent<Furniture>();
        furniture.m_furnitureID = data.m_furnitureID;
        furniture.m_furnitureType = data.m_furnitureType;
        furniture.m_LocationType = data.m_LocationType;
        furniture.m_InFloorGridEndPos = data.m_InFloorGridEndPos;
        furniture.m_InWallGridEndPos = data.m_InWallGridEndPos;
        furniture.m_furnitureToward = data.m_furnitureToward;
        furniture.m_IsRug = data.m_IsRug;
        furniture.m_IsCanPlace = data.m_IsCanPlace;
        furniture.m_IsHaveDesktop = data.m_IsHaveDesktop;
        furniture.m_fatherId = data.m_fatherId;
        furniture.m_IsInScene = data.m_IsInScene;
        furniture.m_IsComplete = data.m_IsComplete;
        // m_Shape is read below, after Init has run on the copied fields.
        furniture.Init();

        // There is no art to take a native size from, so the piece is as large as its footprint.
        Vector2 size = Vector2.zero;
        foreach (Vector2 cell in furniture.m_Shape)
        {
            // For example, a shape of (0,0), (1,0) and (0,1) gives a size of 60 by 60.
            size = new Vector2(Mathf.Max(size.x, (cell.x + 1) * 30), Mathf.Max(size.y, (cell.y + 1) * 30));
        }
        go.GetComponent<RectTransform>().sizeDelta = size;
        go.GetComponent<BoxCollider>().size = size;
        // A floor piece's rows run down from its anchor cell, a wall piece's up.
        go.GetComponent<BoxCollider>().center = furniture.m_LocationType == 2 ? new Vector2(size.x / 2, 30 - size.y / 2) : size / 2;

        // The scene component replaces the saved data object under the same id, so later lookups
        // return the live piece.
        ControlsBase<FurnitureControl>.Instance.m_dictFurnitureObj[furniture.m_furnitureID] = furniture;
        return furniture;
    }

    //放到所在格子上并占用格子：地毯层、下面家具的桌面、地板或墙壁
    void PlaceFurniture(Furniture furniture)
    {
        int id = furniture.m_furnitureID;
        if (furniture.m_LocationType == 2)
        {
            furniture.transform.localPosition = m_FloorGridPos[Key(furniture.m_InFloorGridEndPos)] + furniture.m_Offset;
            Furniture father = ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(furniture.m_fatherId);
            foreach (Vector2 cell in furniture.m_Shape)
            {
                Vector2 pos = furniture.m_InFloorGridEndPos + cell;
                // A piece with a father writes into the father's desktop, keyed relative to the
                // father's anchor, e.g. father at (3,2) and cell (4,2) give "1,0".
                if (furniture.m_fatherId != 0 && father != null)
                {
                    father.m_DesktopData[Key(pos - father.m_InFloorGridEndPos)] = id;
                }
                else if (furniture.m_IsRug == 1)
                {
                    m_RugGridData[Key(pos)] = id;
                }
                else
                {
                    m_FloorGridData[Key(pos)] = id;
                }
            }
        }
        else
        {
            // Wall pieces mark only the wall grid, and their desktop and father fields are not
            // used here.
            furniture.transform.localPosition = m_WallGridPos[Key(furniture.m_InWallGridEndPos)] + furniture.m_Offset;
            foreach (Vector2 cell in furniture.m_Shape)
            {
                m_WallGridData[Key(furniture.m_InWallGridEndPos + cell)] = id;
            }
        }
    }

    //由存档数据生成场景里的冒险者
    Npc SpawnNpc(Npc data)
    {
        GameObject go = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Npc/Npc"));
        go.name = "Npc_" + data.m_npcID;
        go.transform.SetParent(m_Map.transform, false);
        Npc npc = go.GetComponent<Npc>();
        npc.m_npcID = data.m_npcID;
        npc.m_NpcName = data.m_NpcName;
        npc.m_IsQuest = data.m_IsQuest;
        npc.m_IsInScene = data.m_IsInScene;
        npc.m_RecoveryStartTime = data.m_RecoveryStartTime;
        npc.m_EatStartTime = data.m_EatStartTime;
        npc.m_Level = data.m_Level;
        npc.m_Exp = data.m_Exp;
        npc.m_InitMaxEnergy = data.m_InitMaxEnergy;
        npc.m_Energy = data.m_Energy;
        npc.m_EnergyInitGrowth = data.m_EnergyInitGrowth;
        npc.m_InitCombat = data.m_InitCombat;
        npc.m_CombatInitGrowth = data.m_CombatInitGrowth;
        npc.m_InitSpeed = data.m_InitSpeed;
        npc.m_SpeedInitGrowth = data.m_SpeedInitGrowth;
        npc.m_GridEndPos = data.m_GridEndPos;
        npc.m_Skill = data.m_Skill;
        npc.m_SkillExp = data.m_SkillExp;
        npc.m_OutFit = data.m_OutFit;
        npc.m_OutfitRGB = data.m_OutfitRGB;
        npc.m_ChatList = data.m_ChatList;
        npc.InitOutfit();
        npc.RefreshAttribute();
        // The live adventurer replaces the saved data object under its id.
        ControlsBase<NpcControl>.Instance.m_dictNpcObj[npc.m_npcID] = npc;
        return npc;
    }

    void PlaceNpc(Npc npc)
    {
        npc.transform.localPosition = m_FloorGridPos[Key(npc.m_GridEndPos)] + npc.m_Offset;
        // Start and move-end cells are reset to the placed cell, so the adventurer begins at rest.
        npc.m_GridStartPos = npc.m_GridEndPos;
        npc.m_MoveEndPos = npc.m_GridEndPos;
        foreach (Vector2 cell in npc.m_Shape)
        {
            m_FloorGridData[Key(npc.m_GridEndPos + cell)] = npc.m_npcID;
        }
    }

    //手指下的冒险者或家具，冒险者在前，桌面上的家具在下面的家具之前
    MonoBehaviour GetTouchTarget()
    {
        // Adventurers are checked first; the first hit among them wins.
        Vector3 point = Input.mousePosition;
        foreach (Npc npc in ControlsBase<NpcControl>.Instance.GetAllNpcObj())
        {
            if (npc != null && npc.m_IsInScene && IsTouched(npc, point))
            {
                return npc;
            }
        }
        Furniture under = null;
        foreach (Furniture furniture in ControlsBase<FurnitureControl>.Instance.GetAllFurnitureObj())
        {
            if (furniture != null && furniture.m_IsInScene && IsTouched(furniture, point))
            {
                if (furniture.m_fatherId != 0)
                {
                    return furniture;
                }
                // The first plain piece hit is kept; a later piece with a father still takes
                // precedence.
                under = under ?? furniture;
            }
        }
        return under;
    }

    static bool IsTouched(MonoBehaviour target, Vector3 point)
    {
        // Inactive objects cannot be touched.
        if (target.gameObject == null || !target.gameObject.activeInHierarchy)
        {
            return false;
        }
        Bounds bounds = target.GetComponent<BoxCollider>().bounds;
        // The point's z is copied from the bounds, so only x and y decide the hit.
        point.z = bounds.center.z;
        return bounds.Contains(point);
    }

    //刷新顶栏
    public void RefreshView()
    {
        UserBaseInfoControl user = ControlsBase<UserBaseInfoControl>.Instance;
        m_Lv.text = "Lv." + user.getLv();
        m_Coins.text = user.getCoins().ToString();
        m_Diamond.text = user.getDiamond().ToString();
        // Stays full when there is no row for the next level, e.g. at the top level.
        m_ExpFill.fillAmount = 1;
        foreach (PlayerLevelDefine item in Util.Singleton<FileDataManager>.Instance.m_DictPlayerLvData.Values)
        {
            if (item.Level == user.getLv() + 1)
            {
                // The float cast avoids integer division, e.g. 30 exp of 120 gives 0.25 rather
                // than 0.
                m_ExpFill.fillAmount = (float)user.getExp() / item.ExpRequired;
                break;
            }
        }
    }

    //刷新头像
    public void RefreshHead()
    {
        // Slots 8, 10, 9 and 5 feed the face, hair, decoration and body images in that order.
        int[] outfits = UserBaseInfoControl.Instance.getOutfit();
        Vector3[] outfitRGB = UserBaseInfoControl.Instance.getOutfitRGB();

        NpcOutfitDefine faceData = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(outfits[8]);
        NpcOutfitDefine hairData = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(outfits[10]);
        NpcOutfitDefine decorationData = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(outfits[9]);
        NpcOutfitDefine bodyData = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(outfits[5]);
        m_Face.overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Npc/" + faceData.Part + "/" + faceData.PartName);
        m_Hair.overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Npc/" + hairData.Part + "/" + hairData.PartName);
        m_Decoration.overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Npc/" + decorationData.Part + "/" + decorationData.PartName);
        m_Body.overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Npc/" + bodyData.Part + "/" + bodyData.PartName);

        // Each slot's Vector3 holds its RGB tint.
        m_Face.color = new Color(outfitRGB[8].x, outfitRGB[8].y, outfitRGB[8].z);
        m_Hair.color = new Color(outfitRGB[10].x, outfitRGB[10].y, outfitRGB[10].z);
        m_Decoration.color = new Color(outfitRGB[9].x, outfitRGB[9].y, outfitRGB[9].z);
        m_Body.color = new Color(outfitRGB[5].x, outfitRGB[5].y, outfitRGB[5].z);
    }

    public void showNpcUI()
    {
        m_IsTouchNpc = true;
        m_NpcOperate.SetActive(true);
        m_NpcOperate.GetComponent<NpcUI>().Refresh();
    }

    //关闭冒险者操作栏和所有弹出的对话框
    public void HideView()
    {
        m_IsTouchNpc = false;
        m_NpcOperate.SetActive(false);
        // Every child of m_SecPage is destroyed, whatever dialog it is.
        foreach (Transform dialog in m_SecPage.transform)
        {
            Destroy(dialog.gameObject);
        }
    }

    //打开背包，再次打开时由 BackpackControl 刷新
    public void ClickBackpack()
    {
        m_Backpack.SetActive(true);
        ControlsBase<BackpackControl>.Instance.RefreshBackpackProgressView();
    }

    public void showProgressView(bool isShow)
    {
        m_ProgressView.SetActive(isShow);
    }

    public void EnterEdit(int id)
    {
        m_IsEditMode = true;
        m_EditId = id;
        m_EditBar.SetActive(true);
        // ClickCancel uses the start cell recorded here to put the object back.
        Furniture furniture = ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(id);
        if (furniture != null)
        {
            m_EditStartPos = furniture.m_LocationType == 2 ? furniture.m_InFloorGridEndPos : furniture.m_InWallGridEndPos;
        }
        else
        {
            m_EditStartPos = ControlsBase<NpcControl>.Instance.GetNpcObj(id).m_GridEndPos;
        }
    }

    //制造的新家具(0)或背包里的家具，出现在空格子上并进入编辑
    public void CreateFurniture(int id)
    {
        Furniture data = ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(id);
        // An id of 0 means a newly crafted piece, built from the create control's current edit
        // info.
        m_IsNewCreate = id == 0;
        if (m_IsNewCreate)
        {
            CreateInfo info = ControlsBase<CreateControl>.Instance.getEditCreateInfo();
            CraftDataDefine craft = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine>(info.Type);
            data = new Furniture();
            // The piece takes the next free id and advances the tag.
            data.m_furnitureID = ControlsBase<FurnitureControl>.Instance.m_FurnitureTag++;
            data.m_furnitureType = info.Type;
            data.m_LocationType = info.Location;
            data.m_IsRug = craft.IsRug;
            data.m_IsCanPlace = craft.CanPlace;
            data.m_IsHaveDesktop = craft.HasTabletop;
            data.m_IsComplete = info.isComplete;
            // Not in the scene until confirmed; ClickCancel and FurnitureRetract rely on this to
            // tell unconfirmed pieces apart.
            data.m_IsInScene = false;
        }
        Furniture furniture = SpawnFurniture(data);
        // A new or backpack piece always starts off any desktop.
        furniture.m_fatherId = 0;
        // Searches the piece's own layer: rug, floor or wall, with the matching row range and no
        // upward reach.
        Vector2 cell = FindFreeCell(furniture.m_Shape, furniture.m_LocationType == 2 ? (furniture.m_IsRug == 1 ? m_RugGridData : m_FloorGridData) : m_WallGridData,
            furniture.m_LocationType == 2 ? col : wallCol, 0);
        if (furniture.m_LocationType == 2)
        {
            furniture.m_InFloorGridEndPos = cell;
            furniture.transform.localPosition = m_FloorGridPos[Key(cell)] + furniture.m_Offset;
        }
        else
        {
            furniture.m_InWallGridEndPos = cell;
            furniture.transform.localPosition = m_WallGridPos[Key(cell)] + furniture.m_Offset;
        }
        // From here it goes through the same long-press path as touching a placed piece.
        furniture.onClickLongPress();
    }

    //背包里的冒险者，出现在空格子上并进入编辑
    public void CreateNpc(int id)
    {
        Npc npc = SpawnNpc(ControlsBase<NpcControl>.Instance.GetNpcObj(id));
        // A reach of 2 starts the search two rows down, e.g. col 0..7 scans y from 2.
        npc.m_GridEndPos = FindFreeCell(npc.m_Shape, m_FloorGridData, col, 2);
        npc.transform.localPosition = m_FloorGridPos[Key(npc.m_GridEndPos)] + npc.m_Offset;
        npc.NpcPlacement();
    }

    //第一个整块形状都空着的格子；top 为形状向上伸出的行数
    Vector2 FindFreeCell(Vector2[] shape, Dictionary<string, int> data, Vector2 rows, int top)
    {
        // Rows are scanned top to bottom, x left to right within each row; the first anchor whose
        // whole shape fits wins.
        for (int y = (int)rows.x + top; y <= (int)rows.y; y++)
        {
            for (int x = (int)row.x; x <= (int)row.y; x++)
            {
                bool free = true;
                foreach (Vector2 cell in shape)
                {
                    int value;
                    // A cell missing from the dictionary counts as taken, so shapes that spill off
                    // the grid are rejected.
                    if (!data.TryGetValue(Key(new Vector2(x, y) + cell), out value) || value != 0)
                    {
                        free = false;
                        break;
                    }
                }
                if (free)
                {
                    return new Vector2(x, y);
                }
            }
        }
        // If no cell fits, it falls back to the leftmost x of the first scanned row without
        // checking that cell.
        return new Vector2(row.x, rows.x + top);
    }

    //清掉某物品占用的所有格子
    void ClearCells(int id)
    {
        // Every piece's desktop is searched too, so a piece resting on another is cleared as well.
        List<Dictionary<string, int>> all = new List<Dictionary<string, int>> { m_FloorGridData, m_RugGridData, m_WallGridData };
        foreach (Furniture furniture in ControlsBase<FurnitureControl>.Instance.GetAllFurnitureObj())
        {
            all.Add(furniture.m_DesktopData);
        }
        foreach (Dictionary<string, int> data in all)
        {
            // Iterates over a copy of the keys, so the dictionary is not enumerated while its
            // values are written.
            foreach (string key in new List<string>(data.Keys))
            {
                if (data[key] == id)
                {
                    data[key] = 0;
                }
            }
        }
    }

    public void ClickConfirm()
    {
        // A null lookup means the edited object is an adventurer.
        Furniture furniture = ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(m_EditId);
        if (furniture != null)
        {
            //红色表示放不下
            if (furniture.GetComponent<Image>().color == Color.red)
            {
                return;
            }
            ConfirmFurniture(furniture);
        }
        else
        {
            Npc npc = ControlsBase<NpcControl>.Instance.GetNpcObj(m_EditId);
            // An adventurer is blocked when every skeleton slot is pure red; with no slots at all,
            // TrueForAll is true and confirming is refused.
            if (npc.m_skin.skeleton.slots.TrueForAll(slot => slot.r == 1f && slot.g == 0f && slot.b == 0f))
            {
                return;
            }
            ConfirmNpc(npc);
        }
        // Edit mode ends only after a successful confirm.
        ExitEdit();
    }

    void ConfirmFurniture(Furniture furniture)
    {
        int id = furniture.m_furnitureID;
        // Old cells are cleared first, so the piece cannot find itself underneath.
        ClearCells(id);
        furniture.m_fatherId = 0;
        if (furniture.m_LocationType == 2 && furniture.m_IsRug != 1)
        {
            //放在了别的家具的桌面上
            foreach (Vector2 cell in furniture.m_Shape)
            {
                // The first occupied floor cell under a non-rug floor piece gives the father id.
                int under = m_FloorGridData[Key(furniture.m_InFloorGridEndPos + cell)];
                if (under != 0)
                {
                    furniture.m_fatherId = under;
                    break;
                }
            }
        }
        // Placing after the father is set sends the cells to the father's desktop instead of the
        // floor.
        PlaceFurniture(furniture);

        // True only on the first confirm of a crafted or backpack piece.
        if (!furniture.m_IsInScene)
        {
            furniture.m_IsInScene = true;
            if (m_IsNewCreate)
            {
                CreateInfo info = ControlsBase<CreateControl>.Instance.getEditCreateInfo();
                if (!info.isComplete)
                {
                    // An unfinished craft is queued with its new id and start time.
                    info.Id = id;
                    info.StartTime = TimeUtil.GetTimeStamp(true);
                    ControlsBase<CreateControl>.Instance.AddCreate(info);
                    ControlsBase<CreateControl>.Instance.RefreshCreateProgressView();
                }
                else if (info.isHave)
                {
                    // A finished craft taken from the backpack uses up one backpack item of its
                    // type.
                    ControlsBase<BackpackControl>.Instance.addBackpackItem(info.Type, -1);
                }
            }
            else
            {
                // A furniture backpack item is 10000000 + id, e.g. id 5 gives 10000005.
                ControlsBase<BackpackControl>.Instance.addBackpackItem(10000000 + id, -1);
            }
        }
    }

    void ConfirmNpc(Npc npc)
    {
        ClearCells(npc.m_npcID);
        PlaceNpc(npc);
        if (!npc.m_IsInScene)
        {
            npc.m_IsInScene = true;
            npc.RefreshAttribute();
            // An adventurer's backpack item is its own id.
            ControlsBase<BackpackControl>.Instance.addBackpackItem(npc.m_npcID, -1);
        }
    }

    public void ClickCancel()
    {
        Furniture furniture = ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(m_EditId);
        if (furniture != null)
        {
            // A piece that was never confirmed is destroyed; only a new craft also loses its
            // dictionary entry, so a backpack piece keeps its id.
            if (!furniture.m_IsInScene)
            {
                Destroy(furniture.gameObject);
                if (m_IsNewCreate)
                {
                    ControlsBase<FurnitureControl>.Instance.m_dictFurnitureObj.Remove(m_EditId);
                }
            }
            else
            {
                if (furniture.m_LocationType == 2)
                {
                    furniture.m_InFloorGridEndPos = m_EditStartPos;
                }
                else
                {
                    furniture.m_InWallGridEndPos = m_EditStartPos;
                }
                // Re-placing at the start cell marks those cells again.
                PlaceFurniture(furniture);
            }
        }
        else
        {
            Npc npc = ControlsBase<NpcControl>.Instance.GetNpcObj(m_EditId);
            if (!npc.m_IsInScene)
            {
                Destroy(npc.gameObject);
            }
            else
            {
                npc.m_GridEndPos = m_EditStartPos;
                npc.transform.localPosition = m_FloorGridPos[Key(m_EditStartPos)] + npc.m_Offset;
                // The outfit is reapplied to the adventurer after it is moved back.
                npc.InitOutfit();
            }
        }
        ExitEdit();
    }

    //收回到背包：冒险者以其 Id，家具以 10000000 + Id
    public void FurnitureRetract()
    {
        Furniture furniture = ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(m_EditId);
        if (furniture != null)
        {
            //门不能收回
            if (furniture.m_furnitureType == 0)
            {
                return;
            }
            // Read before the flag is cleared, to decide below whether the backpack gets the item
            // back.
            bool wasInScene = furniture.m_IsInScene;
            ClearCells(m_EditId);
            furniture.m_IsInScene = false;
            furniture.m_fatherId = 0;
            Destroy(furniture.gameObject);
            // An unconfirmed new craft is dropped entirely; only a piece that was in the scene
            // goes back to the backpack.
            if (m_IsNewCreate && !wasInScene)
            {
                ControlsBase<FurnitureControl>.Instance.m_dictFurnitureObj.Remove(m_EditId);
            }
            else if (wasInScene)
            {
                ControlsBase<BackpackControl>.Instance.addBackpackItem(10000000 + m_EditId, 1);
            }
        }
        else
        {
            Npc npc = ControlsBase<NpcControl>.Instance.GetNpcObj(m_EditId);
            bool wasInScene = npc.m_IsInScene;
            ClearCells(m_EditId);
            npc.m_IsInScene = false;
            Destroy(npc.gameObject);
            if (wasInScene)
            {
                ControlsBase<BackpackControl>.Instance.addBackpackItem(m_EditId, 1);
            }
            // Retracting an adventurer also closes its panel and any open dialogs.
            HideView();
        }
        ExitEdit();
    }

    void ExitEdit()
    {
        Furniture furniture = ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(m_EditId);
        if (furniture != null)
        {
            // Resets any red tint, so the next edit starts white.
            furniture.GetComponent<Image>().color = Color.white;
        }
        m_IsEditMode = false;
        m_EditBar.SetActive(false);
        // Every end of an edit saves, whether it was confirmed, cancelled or retracted.
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
    }
}
