/*
 * Creates and runs one adventurer on a tile floor. It rolls the adventurer's outfit, name, stats,
 * skills and chat lines, wanders between random cells using an A* search over the floor grid, lets
 * the player drag it in edit mode, regenerates energy over time, and applies quest rewards, skill
 * levels and level-ups. InitData builds a fresh adventurer, InitOutfit dresses the Spine skeleton,
 * and RefreshAttribute rebuilds the current stats from the base stats plus skill modifiers. Update
 * runs a wander timer that calls NpcMove, which searches with Count, reads the path with
 * ShowResult and tweens one cell, then calls itself again after the tween. Occupancy is shared
 * through GameView's m_FloorGridData, where each cell holds an adventurer's m_npcID, or 0 when
 * free.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using Spine.Unity;

public class Npc : MonoBehaviour
{
    /// <summary>
    /// Update hides this indicator whenever the touch is released or the view is moving.
    /// </summary>
    public Image m_TouchTime;
    public Text m_QuestLabel;
    /// <summary>
    /// Spine skeleton that InitOutfit dresses and FloorMove tints. InitData rolls one outfit type
    /// per slot, so the skeleton's slot count sets how many outfit types are rolled.
    /// </summary>
    public SkeletonAnimation m_skin;
    /// <summary>
    /// Written into m_FloorGridData cells to mark them as held by this adventurer. It is also
    /// compared with GameView.m_EditId to decide which adventurer a drag moves.
    /// </summary>
    public int m_npcID;
    public int m_npcType;
    /// <summary>
    /// Footprint offsets from m_GridEndPos. Start sets six cells, x from 0 to 1 and y from 0 to -2,
    /// and every placement and occupancy check walks all of them.
    /// </summary>
    public Vector2[] m_Shape;
    /// <summary>
    /// While true, the quest label shows and energy regenerates only if the adventurer has the
    /// Sleep skill.
    /// </summary>
    public bool m_IsQuest;
    /// <summary>
    /// When false, NpcMove only plays idle and RefreshAttribute leaves the quest label alone.
    /// </summary>
    public bool m_IsInScene = true;
    public bool m_IsCreate = true;
    public string m_NpcName = "初音";
    /// <summary>
    /// Timestamp that energy regeneration is measured from. CompleteQuest and RecoveryEnergy
    /// restart it.
    /// </summary>
    public long m_RecoveryStartTime;
    public long m_EatStartTime;

	//搭档基础数据（开始生成搭档的那一刻就确定的数据）
    public float m_InitMaxEnergy;
    /// <summary>
    /// Current maximum energy. RefreshAttribute rebuilds it from m_InitMaxEnergy, so a value
    /// written here directly is lost on the next refresh; the same holds for m_Combat and m_Speed.
    /// </summary>
    public float m_MaxEnergy;
    public float m_Energy;
    /// <summary>
    /// Growth values are added, times 1.3, to the base stats on each level-up. RefreshAttribute
    /// rebuilds them from the Init growth values, and the Horizon, Mention and Hurry skills lower
    /// them.
    /// </summary>
    public float m_EnergyGrowth;
    public float m_EnergyInitGrowth;
    public float m_InitCombat;
    public float m_Combat;
    public float m_CombatGrowth;
    public float m_CombatInitGrowth;
    public float m_InitSpeed;
    public float m_Speed;
    public float m_SpeedGrowth;
    public float m_SpeedInitGrowth;
    public float m_Exp;
    public float m_ExpMul;
    /// <summary>
    /// Starts at 1 in InitData and rises by at most one per CompleteQuest call.
    /// </summary>
    public int m_Level;

    //获得技能
    public Dictionary<int, int> m_Skill = new Dictionary<int, int>();
    //技能熟练度
    public Dictionary<int, int> m_SkillExp = new Dictionary<int, int>();

    //搭档外观道具
    public int[] m_OutFit = new int[11];
    //搭档外观道具颜色值
    public Vector3[] m_OutfitRGB = new Vector3[11];
    /// <summary>
    /// Talk line ids. getChatList fills them, and a later adventurer's getChatList reads them to
    /// avoid repeats.
    /// </summary>
    [SerializeField]
    public List<int> m_ChatList = new List<int>();

    /// <summary>
    /// Seconds since the last wander started. Update starts a new walk after 5 seconds and clears
    /// m_IsMove after 30.
    /// </summary>
    float moveDeltaTime = 0f;
    float recoveryDeltaTime = 0f;
    /// <summary>
    /// Time left before the next energy point, computed by Update as 900 minus the timestamp units
    /// elapsed since m_RecoveryStartTime.
    /// </summary>
    public float recoveryNeedTime = 0f;
    /// <summary>
    /// Banked elapsed time. Update spends it 900 at a time, one energy point each, and refills it
    /// from the timestamps only when it reaches zero or below.
    /// </summary>
    float recoveryElapsedTime = 0f;
    /// <summary>
    /// True while a wander walk is in progress. It blocks new walks until NpcMove finishes or the
    /// 30-second limit passes.
    /// </summary>
    bool m_IsMove = false;
    /// <summary>
    /// Goal cell of the current wander, picked at random in Update.
    /// </summary>
    public Vector2 m_MoveEndPos = new Vector2();
    public Vector2 m_GridStartPos = new Vector2();
    /// <summary>
    /// Anchor cell the adventurer currently stands on, with the m_Shape offsets applied from here.
    /// NpcMove advances it one path step at a time and FloorMove shifts it while dragging.
    /// </summary>
    public Vector2 m_GridEndPos = new Vector2();
    /// <summary>
    /// Added to a floor cell's position to place the sprite over that cell; Start sets it to (30,
    /// 45).
    /// </summary>
    public Vector3 m_Offset = new Vector3();
    /// <summary>
    /// Pointer position from the previous drag frame. A negative x marks "no drag yet", so the next
    /// press only records the pointer and does not jump the adventurer.
    /// </summary>
    private Vector3 startPosition;
    private Vector3 stopPosition;
    /// <summary>
    /// Sentinel (-1, -1) that Update copies into startPosition when the button is released.
    /// </summary>
    private Vector3 neoPosition;
    /// <summary>
    /// Only step is used: the pointer movement between two drag frames.
    /// </summary>
    private Vector3 start, stop, step;
    private Vector3 pstart, pstop, pstep;
    /// <summary>
    /// Local position the drag has carried the adventurer to. FloorMove moves the real transform
    /// toward it in 30-unit cell steps.
    /// </summary>
    private Vector3 transformStopPos;
    private Vector2 size;

    //以下是寻路
    public Dictionary<string, Grid> grids;
    /// <summary>
    /// Candidate cells. Sorting uses Grid's own ordering, and openList[0] is taken as the next cell
    /// to expand.
    /// </summary>
    public ArrayList openList;
    /// <summary>
    /// Cells already expanded. They are never revisited in the same search.
    /// </summary>
    public ArrayList closeList;
    /// <summary>
    /// Goal cell of the current search, read by Manhattan.
    /// </summary>
    public int targetX;
    public int targetY;
    public int startX;
    public int startY;
    private int row;
    private int colomn;
    /// <summary>
    /// Path cells as "x|y". GenerateResult pushes the goal first, so popping yields the path in
    /// walking order.
    /// </summary>
    private Stack<string> parentList;

    //搭档道具装备并显示身上
    public void InitOutfit()
    {
        // Each of the 11 outfit ids is looked up by item id. The texture path comes from the
        // outfit's Part and PartName, and the slot is found by Part. The stored RGB then tints
        // that slot.
        for (int i = 0; i < m_OutFit.Length; i++)
        {
            var info = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_OutFit[i]);
            Texture2D texture = ResourcesLoad.Load<Texture2D>("Texture/UI/Npc/" + info.Part + "/" + info.PartName);
            //添加皮肤
            SkeletonAnimationDressup.CreateRegionAttachmentByTexture(m_skin.skeleton.FindSlot(info.Part), texture);
            m_skin.skeleton.FindSlot(info.Part).SetColor(new Color(m_OutfitRGB[i].x, m_OutfitRGB[i].y, m_OutfitRGB[i].z));
        }
    }

    //搭档数据初始化
    public void InitData()
    {
        //初始化搭档外观道具
        m_OutFit = new int[11];
        // Outfit rows are grouped by Type, and Type i supplies slot index i.
        List<NpcOutfitDefine> outfitData = Util.Singleton<ConfigDataManager>.Instance.LoadJson<NpcOutfitDefine>("AdventurersOutfit");
        // The skeleton's slot count must not exceed the 11 entries of m_OutFit. Every slot index
        // needs at least one row of that Type, because sameTypeData[rand] is read without a check.
        for (int i = 0; i < m_skin.skeleton.slots.Count; i++)
        {
            List<NpcOutfitDefine> sameTypeData = new List<NpcOutfitDefine>();
            foreach (var item in outfitData)
            {
                if (item.Type == i)
                {
                    sameTypeData.Add(item);
                }
            }
            // The integer Random.Range excludes its upper bound, so rand falls in 0 to Count - 1.
            int rand = UnityEngine.Random.Range(0, sameTypeData.Count);
            m_OutFit[i] = sameTypeData[rand].Item_ID;
            m_OutfitRGB[i] = Vector3.one;
            // Index 3 is matched to the item already chosen for index 2, which is set first
            // because i rises. The row whose PartName is its Part plus "_" plus the last two
            // characters of index 2's PartName wins. If several rows match, the last one wins; if
            // none match, the random pick stays.
            if (i == 3)
            {
                NpcOutfitDefine facesub = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_OutFit[2]);
                string tempStr = facesub.PartName;
                foreach (var item in sameTypeData)
                {
                    string tempStr1 = item.PartName;
                    if (tempStr1 == item.Part + "_" + tempStr.Substring(tempStr.Length - 2, 2))
                    {
                        m_OutFit[i] = item.Item_ID;
                    }
                }
            }
            // Same pairing rule as index 3, but index 7 follows the item chosen for index 4.
            if (i == 7)
            {
                NpcOutfitDefine facesub = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_OutFit[4]);
                string tempStr = facesub.PartName;
                foreach (var item in sameTypeData)
                {
                    string tempStr1 = item.PartName;
                    if (tempStr1 == item.Part + "_" + tempStr.Substring(tempStr.Length - 2, 2))
                    {
                        m_OutFit[i] = item.Item_ID;
                    }
                }
            }
            // num is 0 to 99, so num <= 70 covers 71 of 100 values. In that case the first row of
            // this type replaces the random pick. Index 10 uses 31 values, index 1 uses 51 and
            // index 6 uses 71.
            if (i == 9)
            {
                int num = UnityEngine.Random.Range(0, 100);
                if (num <= 70)
                {
                    m_OutFit[i] = sameTypeData[0].Item_ID;
                }
            }
            if (i == 10)
            {
                int num = UnityEngine.Random.Range(0, 100);
                if (num <= 30)
                {
                    m_OutFit[i] = sameTypeData[0].Item_ID;
                }
            }
            if (i == 1)
            {
                int num = UnityEngine.Random.Range(0, 100);
                if (num <= 50)
                {
                    m_OutFit[i] = sameTypeData[0].Item_ID;
                }
            }
            if (i == 6)
            {
                int num = UnityEngine.Random.Range(0, 100);
                if (num <= 70)
                {
                    m_OutFit[i] = sameTypeData[0].Item_ID;
                }
            }
        }
        // Runs only after all 11 ids are final, so the skeleton shows the paired and overridden
        // parts.
        InitOutfit();
        m_NpcName = getNpcName();

        // Integer Random.Range gives 12 to 24, stored as a float. The float ranges below, from 0.8
        // to 1.6, include both ends.
        m_InitMaxEnergy = UnityEngine.Random.Range(12, 25);
        m_MaxEnergy = m_InitMaxEnergy;
        m_Energy = m_InitMaxEnergy;
        m_EnergyInitGrowth = UnityEngine.Random.Range(0.8f, 1.6f);
        m_EnergyGrowth = m_EnergyInitGrowth;
        m_InitCombat = UnityEngine.Random.Range(12, 25);
        m_Combat = m_InitCombat;
        m_CombatInitGrowth = UnityEngine.Random.Range(0.8f, 1.6f);
        m_CombatGrowth = m_CombatInitGrowth;
        m_InitSpeed = UnityEngine.Random.Range(12, 25);
        m_Speed = m_InitSpeed;
        m_SpeedInitGrowth = UnityEngine.Random.Range(0.8f, 1.6f);
        m_SpeedGrowth = m_SpeedInitGrowth;
        m_Exp = 0f;
        m_Level = 1;
        // Reads the chat lists of the adventurers that already exist, so it must run while they
        // are registered in NpcControl.
        m_ChatList = getChatList();
        //随机获得技能
        //读表获技能数量权重
        List<SkillGeneratorDefine> skillGenerator = Util.Singleton<ConfigDataManager>.Instance.LoadJson<SkillGeneratorDefine>("SkillsGenerator");
        //计算总权重
        int allRateWeight = 0;
        //总权重
        int[] AllSkillWeight = new int[skillGenerator.Count];
        // Cumulative weights turn the table into ranges. For example, weights 5, 3 and 2 become 5,
        // 8 and 10, and a roll in [0,10) picks the first row whose running total exceeds the roll.
        for (int i = 0; i < skillGenerator.Count; i++)
        {
            AllSkillWeight[i] = allRateWeight + skillGenerator[i].SkillWeight;
            allRateWeight += skillGenerator[i].SkillWeight;
        }
        int skillNum = 0;
        //随机值
        int randomWeight = UnityEngine.Random.Range(0, allRateWeight);
        for (int i = 0; i < AllSkillWeight.Length; i++)
        {
            // A roll that lands exactly on a running total goes to the next row. A roll of 5 in
            // the example above picks the second row.
            if (randomWeight < AllSkillWeight[i])
            {
                skillNum = skillGenerator[i].SkillNumber;
                break;
            }
        }
        // Skills are rolled before RefreshAttribute so their stat modifiers apply to the fresh
        // stats.
        SkillsGenerator(skillNum);
        RefreshAttribute();
    }

    //技能随机生成
    void SkillsGenerator(int skillNum)
    {
        // Skills already in m_Skill count toward skillNum, so only the shortfall is added.
        if (m_Skill.Count >= skillNum)
            return;
        // Ids 1 to 15, because the upper bound is exclusive. A duplicate id just retries through
        // recursion, and each new skill starts at level 1 with 0 skill experience.
        int rendSkillId = UnityEngine.Random.Range(1, 16);
        if (m_Skill.ContainsKey(rendSkillId))
        {
            SkillsGenerator(skillNum);
        }
        else
        {
            m_Skill.Add(rendSkillId, 1);
            m_SkillExp.Add(rendSkillId, 0);
            SkillsGenerator(skillNum);
        }
    }

    #region 寻路算法

    //主要初始化数据
    public void Init()
    {
        // Count calls this on every search, so each search starts with fresh Grid objects and
        // empty lists.
        parentList = new Stack<string>();
        openList = new ArrayList();
        closeList = new ArrayList();

        // GameView.row and col hold an inclusive minimum in x and maximum in y; for example, a row
        // of (0, 9) gives 10 rows.
        int newRow = (int)GameView.row.y - (int)GameView.row.x + 1;
        int newColonm = (int)GameView.col.y - (int)GameView.col.x + 1;
        row = newRow;
        colomn = newColonm;

        //初始化格子数据否则会报错  
        grids = new Dictionary<string, Grid>();
        Vector3 pos = Vector3.zero;
        for (int i = (int)GameView.row.x; i <= (int)GameView.row.y; ++i)
        {
            for (int j = (int)GameView.col.x; j <= (int)GameView.col.y; ++j)
            {
                // Keys use "x,y", the same format as GameView's floor dictionaries, so the two can
                // be looked up side by side.
                grids[i + "," + j] = new Grid(i, j);

            }
        }
    }

    //入口函数，即开始寻路  
    public bool Count(Vector2 startPoint, Vector3 endPoint)
    {
        // Init must come first because Clear uses the lists and cells that Init creates. Clear
        // also empties resultPos from the previous search.
        Init();
        Clear();
        //判断起始点合法性  
        if (!grids.ContainsKey((int)startPoint.x + "," + (int)startPoint.y))
        {
            return false;
        }
        grids[(int)startPoint.x + "," + (int)startPoint.y].type = GridType.Start;
        startX = (int)startPoint.x;
        startY = (int)startPoint.y;

        grids[(int)endPoint.x + "," + (int)endPoint.y].type = GridType.End;
        targetX = (int)endPoint.x;
        targetY = (int)endPoint.y;

        for (int i = (int)GameView.row.x; i <= (int)GameView.row.y; i++)
        {
            for (int j = (int)GameView.col.x; j <= (int)GameView.col.y; j++)
            {
                // Any nonzero cell becomes an obstacle, including this adventurer's own footprint,
                // and this overwrites the Start and End marks. An occupied goal is therefore never
                // reached, and the search returns false.
                if (ViewBase<GameView>.Instance.m_FloorGridData[i + "," + j] != 0)
                {
                    grids[i + "," + j].type = GridType.Obstacle;
                }
            }
        }
        openList.Add(grids[startX + "," + startY]);
        Grid point = openList[0] as Grid;
        // The start is expanded even if marked as an obstacle, because it is put in openList
        // directly.
        while (openList.Count > 0 && point.type != GridType.End)
        {
            point = openList[0] as Grid;
            if (point.type == GridType.End)
            {
                GenerateResult(point);
                return true;
            }
            //遍历自己的8个领域格子
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    //自己就不判断了
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }
                    int newX = point.x + i;
                    int newY = point.y + j;
                    //判断该领域格子是否为障碍物和是否创建 && 不在关闭列表中  
                    if (newX >= (int)GameView.row.x && newY >= (int)GameView.col.x && newX <= (int)GameView.row.y && newY <= (int)GameView.col.y && grids[newX + "," + newY].type != GridType.Obstacle && !closeList.Contains(grids[newX + "," + newY]))
                    {
                        // Orthogonal steps cost sqrt(1) * 10 = 10. Diagonal steps cost sqrt(2) *
                        // 10 = 14.14, truncated to 14.
                        int gIncrement = point.g + (int)(Mathf.Sqrt(Mathf.Abs(i) + Mathf.Abs(j)) * 10f);
                        //如果对象的G值为0或者本次计算出来的G值小于之前计算出来的值，那么就重新赋值，其中父对象也需要重新被赋值  
                        if (grids[newX + "," + newY].g == 0 || grids[newX + "," + newY].g > gIncrement)
                        {
                            grids[newX + "," + newY].g = gIncrement;
                            grids[newX + "," + newY].parent = point;
                        }
                        // With the heuristic also scaled by 10, f stays in the same units as g.
                        grids[newX + "," + newY].h = Manhattan(newX, newY);
                        grids[newX + "," + newY].f = grids[newX + "," + newY].g + grids[newX + "," + newY].h;
                        if (!openList.Contains(grids[newX + "," + newY]))
                        {
                            openList.Add(grids[newX + "," + newY]);
                        }
                        //添加完后排序  
                        openList.Sort();
                    }
                }
            }
            // The expanded cell moves to the closed list, so later neighbour checks skip it.
            closeList.Add(point);
            openList.Remove(point);

            //找不到路径，一般出现在障碍物过多的情况下  
            if (openList.Count == 0)
            {
                return false;
            }
        }
        return false;
    }

    //递归生成路径数组  
    void GenerateResult(Grid currentGrid)
    {
        // The start cell has no parent set, so it is not pushed; the path begins with the first
        // step after the start.
        if (currentGrid.parent != null)
        {
            parentList.Push(currentGrid.x + "|" + currentGrid.y);
            GenerateResult(currentGrid.parent);
        }
    }

    //解析路径数组并返回  
    public List<Vector2> ShowResult()
    {
        // Pops in walking order, so list[0] is the next cell to move to. resultPos is only emptied
        // by Clear at the start of the next Count.
        while (parentList.Count != 0)
        {
            string str = parentList.Pop();
            string[] strArray = str.Split('|');
            int lineNum = int.Parse(strArray[0]);
            int columnNum = int.Parse(strArray[1]);
            Vector2 pos = new Vector2(lineNum, columnNum);
            resultPos.Add(pos);
        }
        return resultPos;
    }

    //曼哈顿计算  
    private int Manhattan(int x, int y)
    {
        // Example: target (5, 2) and cell (2, 4) give (3 + 2) * 10 = 50.
        return (Mathf.Abs(targetX - x) + Mathf.Abs(targetY - y)) * 10;
    }

    //清空信息，以便下次计算  
    public void Clear()
    {
        parentList.Clear();
        openList.Clear();
        closeList.Clear();
        resultPos.Clear();
        // Only each cell's type is reset here; g, h and parent start clean because Init builds new
        // Grids.
        for (int i = (int)GameView.row.x; i <= (int)GameView.row.y; i++)
        {
            for (int j = (int)GameView.col.x; j <= (int)GameView.col.y; j++)
            {
                grids[i + "," + j].type = GridType.Normal;
            }
        }
    }

    #endregion

    private List<Vector2> resultPos = new List<Vector2>();
    // Use this for initialization
    void Start()
    {
        // Sprite offset over a cell and a six-cell footprint of 2 columns by 3 rows. The footprint
        // grows toward lower y from the anchor.
        m_Offset = new Vector3(30f, 45f);
        m_Shape = new[] { new Vector2(0, 0), new Vector2(0, -1), new Vector2(0, -2), new Vector2(1, 0), new Vector2(1, -1), new Vector2(1, -2) };
        // Faces left or right at random, flipping the quest label along with the body.
        int rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
        {
            this.transform.localScale = new Vector3(-1, 1);
            m_QuestLabel.transform.localScale = new Vector3(-1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //判断长按是否完成
        if (!ViewBase<GameView>.Instance.m_isTouchDown || ViewBase<GameView>.Instance.m_IsMove)
        {
            // Hides the long-press indicator once the touch ends or the view scrolls.
            if (m_TouchTime != null)
            {
                m_TouchTime.gameObject.SetActive(false);
            }
        }
        //编辑状态可以移动
        if (ViewBase<GameView>.Instance.m_IsEditMode && ViewBase<GameView>.Instance.m_EditId == m_npcID)
        {
            if (Input.GetMouseButton(0) && ViewBase<GameView>.Instance.m_isTouchDown)
            {
                stopPosition = Input.mousePosition;
                // First frame after a press: the pointer is recorded and nothing moves.
                if (startPosition.x < 0)
                {
                    startPosition = stopPosition;
                    return;
                }
                // step is previous minus current, so subtracting it below moves the target by the
                // pointer's movement.
                step = (startPosition - stopPosition);
                startPosition = stopPosition;

                // Movements under 2 pixels on both axes are dropped. startPosition is already
                // updated, so these small moves do not build up.
                if (step.x < 2 && step.y < 2 && step.x > -2 && step.y > -2)
                    return;
                step *= 1f;
                transformStopPos = new Vector3(transformStopPos.x - step.x, transformStopPos.y - step.y);

                size = GetComponent<RectTransform>().sizeDelta;
                FloorMove();
            }
            else
            {
                // Releasing the button restores the sentinel, so the next press starts fresh.
                if (startPosition.x >= 0)
                    startPosition = neoPosition;
            }
        }


        //搭档初始状态
        if (!ViewBase<GameView>.Instance.m_IsEditMode)
        {
            moveDeltaTime += Time.deltaTime;
            recoveryDeltaTime += Time.deltaTime;
            // After 30 seconds a walk counts as finished, so a walk that never ended cannot block
            // wandering forever.
            if (moveDeltaTime >= 30f)
            {
                m_IsMove = false;
            }
            if (moveDeltaTime >= 5 && !m_IsMove)
            {
                moveDeltaTime = 0;
                m_IsMove = true;
                // Exclusive upper bounds give x from row.x to row.y - 1 and y from col.x + 1 to
                // col.y - 1.
                int x = UnityEngine.Random.Range((int)GameView.row.x, (int)GameView.row.y);
                int y = UnityEngine.Random.Range((int)GameView.col.x + 1, (int)GameView.col.y);
                m_MoveEndPos = new Vector2(x, y);
                m_skin.state.SetAnimation(0, "walk_01", true);
                NpcMove();
            }
            recoveryNeedTime -= Time.deltaTime;
            // Compared with the rounded maximum, because a skill can make m_MaxEnergy fractional.
            if (m_Energy < Mathf.Round(m_MaxEnergy))
            {
                if (!m_IsQuest || m_Skill.ContainsKey((int)SkillBasicData.Sleep))
                {
                    long stamp = TimeUtil.GetTimeStamp(true);
                    // Example: 2000 units since m_RecoveryStartTime. One frame banks 2000 and adds
                    // a point, leaving 1100. The next adds another, leaving 200. The next finds
                    // 900 - 2000 below zero, and RecoveryEnergy adds a third point and restarts
                    // the clock.
                    if (recoveryElapsedTime <= 0)
                    {
                        recoveryElapsedTime = stamp - m_RecoveryStartTime;
                    }
                    if (recoveryElapsedTime >= 900)
                    {
                        m_Energy += 1;
                        recoveryElapsedTime -= 900;
                    }
                    else
                    {
                        recoveryNeedTime = 900 - (stamp - m_RecoveryStartTime);
                        if (recoveryNeedTime < 0)
                            RecoveryEnergy();
                    }
                }
            }
        }
    }

    //刷新属性
    public void RefreshAttribute()
    {
        // The label follows m_IsQuest only while the adventurer is in the scene.
        if (m_IsInScene)
        {
            if (m_IsQuest)
                m_QuestLabel.gameObject.SetActive(true);
            else
                m_QuestLabel.gameObject.SetActive(false);
        }

        // Starting again from the base values keeps repeated refreshes from stacking modifiers.
        m_MaxEnergy = m_InitMaxEnergy;
        m_Combat = m_InitCombat;
        m_Speed = m_InitSpeed;
        m_EnergyGrowth = m_EnergyInitGrowth;
        m_CombatGrowth = m_CombatInitGrowth;
        m_SpeedGrowth = m_SpeedInitGrowth;
        // Mention, Horizon and Hurry take the first matching table row, whatever the skill level.
        // For example, a growth of 1.2 with SkillData 25 gives 1.2 - 0.3 = 0.9.
        if (m_Skill.ContainsKey((int)SkillBasicData.Mention))
        {
            foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (item.Value.SameSkill == (int)SkillBasicData.Mention)
                {
                    m_CombatGrowth = (m_CombatInitGrowth) - (m_CombatInitGrowth * (item.Value.SkillData / 100f));
                    break;
                }
            }
        }

        if (m_Skill.ContainsKey((int)SkillBasicData.Horizon))
        {
            foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (item.Value.SameSkill == (int)SkillBasicData.Horizon)
                {
                    m_EnergyGrowth = (m_EnergyInitGrowth) - (m_EnergyInitGrowth * (item.Value.SkillData / 100f));
                    break;
                }
            }
        }

        if (m_Skill.ContainsKey((int)SkillBasicData.Hurry))
        {
            foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (item.Value.SameSkill == (int)SkillBasicData.Hurry)
                {
                    m_SpeedGrowth = (m_SpeedInitGrowth) - (m_SpeedInitGrowth * (item.Value.SkillData / 100f));
                    break;
                }
            }
        }

        // Kill, Worth and Run use the row whose CurrentSkillLevel equals the adventurer's level in
        // that skill. For example, a combat of 20 with SkillData 10 gives 22.
        if (m_Skill.ContainsKey((int)SkillBasicData.Kill))
        {
            foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (item.Value.SameSkill == (int)SkillBasicData.Kill && item.Value.CurrentSkillLevel == m_Skill[(int)SkillBasicData.Kill])
                {
                    m_Combat = (m_InitCombat) + (m_InitCombat * (item.Value.SkillData / 100f));
                    break;
                }
            }
        }
        if (m_Skill.ContainsKey((int)SkillBasicData.Worth))
        {
            foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (item.Value.SameSkill == (int)SkillBasicData.Worth && item.Value.CurrentSkillLevel == m_Skill[(int)SkillBasicData.Worth])
                {
                    m_MaxEnergy = (m_InitMaxEnergy) + (m_InitMaxEnergy * (item.Value.SkillData / 100f));
                    break;
                }
            }
        }
        if (m_Skill.ContainsKey((int)SkillBasicData.Run))
        {
            foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (item.Value.SameSkill == (int)SkillBasicData.Run && item.Value.CurrentSkillLevel == m_Skill[(int)SkillBasicData.Run])
                {
                    m_Speed = (m_InitSpeed) + (m_InitSpeed * (item.Value.SkillData / 100f));
                    break;
                }
            }
        }

        // Carry is applied after Run, so it cuts the already raised speed. For example, a base of
        // 20 with Run at +20% gives 24, and Carry at 10% then gives 21.6; without Run, Carry cuts
        // the base.
        if (m_Skill.ContainsKey((int)SkillBasicData.Carry))
        {
            if (m_Skill.ContainsKey((int)SkillBasicData.Run))
            {
                foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
                {
                    if (item.Value.SameSkill == (int)SkillBasicData.Carry)
                    {
                        m_Speed = (m_Speed) - (m_Speed * (item.Value.SkillData / 100f));
                        break;
                    }
                }
            }
            else
            {
                foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
                {
                    if (item.Value.SameSkill == (int)SkillBasicData.Carry)
                    {
                        m_Speed = (m_InitSpeed) - (m_InitSpeed * (item.Value.SkillData / 100f));
                        break;
                    }
                }
            }
        }
    }

    public void onClickLongPress()
    {
        // Stores this adventurer as NpcControl's selection, then opens the adventurer panel
        // through GameView.
        ControlsBase<NpcControl>.Instance.m_SelectNpcId = m_npcID;
        Debug.Log(m_npcID);
        ViewBase<GameView>.Instance.showNpcUI();
    }

	//触发放置
    public void NpcPlacement()
    {
        // Only starts when no edit is active. It seeds the drag state from the current pointer and
        // transform, with the sentinel ready for release.
        if (!ViewBase<GameView>.Instance.m_IsEditMode)
        {
            ViewBase<GameView>.Instance.EnterEdit(m_npcID);
            startPosition = Input.mousePosition;
            stopPosition = Input.mousePosition;
            transformStopPos = this.gameObject.transform.localPosition;
            neoPosition = new Vector2(-1f, -1f);
        }
    }
	//开始任务
    public void StartQuest()
    {
        // Costs 10 energy; this method itself does not check the current energy.
        m_Energy -= 10;
        //开启任务
        m_IsQuest = true;
        m_QuestLabel.gameObject.SetActive(true);
    }

	//结束任务，升级
    public void CompleteQuest(int count)
    {
        // Restarts the regeneration clock from the moment the quest ends.
        m_RecoveryStartTime = TimeUtil.GetTimeStamp(true);
        m_IsQuest = false;
        m_QuestLabel.gameObject.SetActive(false);
        // The guild gets the base exp of count * 2 before the skill modifiers below change it.
        int exp = count * 2;

        //公会收益
        ControlsBase<UserBaseInfoControl>.Instance.addExp(exp);

        //技能【寻宝者】
        if (m_Skill.ContainsKey((int)SkillBasicData.Searcher))
        {
            foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (item.Value.SameSkill == (int)SkillBasicData.Searcher && item.Value.CurrentSkillLevel == m_Skill[(int)SkillBasicData.Searcher])
                {
                    // Example: count 10 gives 20 exp. Searcher with SkillData 50 raises it to 30,
                    // and Appetite with SkillData 20 then lowers it to 24, truncating at each
                    // step.
                    exp += (int)(exp * (item.Value.SkillData / 100f));
                    break;
                }
            }
        }

        //技能【食欲】
        if (m_Skill.ContainsKey((int)SkillBasicData.Appetite))
        {
            foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (item.Value.SameSkill == (int)SkillBasicData.Appetite)
                {
                    exp -= (int)(exp * (item.Value.SkillData / 100f));
                    break;
                }
            }
        }

        // The pairs are copied first because m_SkillExp is written inside the loop, and changing a
        // Dictionary while enumerating it throws.
        List<KeyValuePair<int, int>> temp = new List<KeyValuePair<int, int>>();
        foreach (var item in m_SkillExp)
        {
            temp.Add(item);
        }
        for (int i = 0; i < temp.Count; i++)
        {
            List<SkillDataDefine> sameTypeData = new List<SkillDataDefine>();
            foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictSkillData)
            {
                if (temp[i].Key == item.Value.SameSkill)
                {
                    sameTypeData.Add(item.Value);
                }
            }

            // Only skills whose level is below the number of table rows for that skill gain skill
            // experience.
            if (m_Skill[temp[i].Key] < sameTypeData.Count)
            {
                m_SkillExp[temp[i].Key] += count;
                int newRequired = 0;
                // The requirement comes from the row for the current level. If no row matches, it
                // stays 0 and the skill levels up at once.
                for (int j = 0; j < sameTypeData.Count; j++)
                {
                    if (m_Skill[temp[i].Key] == sameTypeData[j].CurrentSkillLevel)
                    {
                        newRequired = sameTypeData[j].ExpRequired;
                    }
                }
                // At most one skill level per quest; the extra experience carries over. Each skill
                // level-up also gives 50 adventurer exp and 50 guild exp.
                if (m_SkillExp[temp[i].Key] >= newRequired)
                {
                    m_SkillExp[temp[i].Key] -= newRequired;
                    m_Skill[temp[i].Key] += 1;
                    m_Exp += 50f;
                    ControlsBase<UserBaseInfoControl>.Instance.addExp(50);
                }
            }
        }

        // If no row exists for the next level (the top level), there is no level-up.
        NpcLevelDefine newLevel = null;
        // If the table has no row for the next level, newLevel stays null and exp only builds up.
        foreach (var item in Util.Singleton<FileDataManager>.Instance.m_DictNpcLvData)
        {
            if (m_Level + 1 == item.Value.Level)
            {
                newLevel = item.Value;
                break;
            }
        }

        // At most one level is gained per call, even if m_Exp covers several.
        m_Exp += exp;
        if (newLevel != null && m_Exp >= newLevel.ExpRequired)
        {
            m_Exp -= newLevel.ExpRequired;
            m_Level += 1;
            // Only the base stats grow here. m_MaxEnergy, m_Combat and m_Speed change on the next
            // RefreshAttribute call.
            m_InitMaxEnergy += m_EnergyGrowth * 1.3f;
            m_InitCombat += m_CombatGrowth * 1.3f;
            m_InitSpeed += m_SpeedGrowth * 1.3f;
            ControlsBase<UserBaseInfoControl>.Instance.addExp(50);

            string[] tmpItems = newLevel.LevelupReward.Split('|');
            if (tmpItems == null || tmpItems.Length <= 0)
                return;
            // The popup shows the level-up message and one item widget per reward entry.
            GameObject mGo = ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Public/Reward");
            RectTransform[] trans = mGo.GetComponentsInChildren<RectTransform>();
            foreach (var item in trans)
            {
                if (item.name == "content")
                    item.GetComponent<Text>().text = m_NpcName + "升级了,恭喜你获得以下物品";
                if (item.name == "sure")
                {
                    // Rewards are granted only when the confirm button is clicked, using the full
                    // LevelupReward string.
                    item.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ControlsBase<ItemControls>.Instance.getItems(newLevel.LevelupReward);
                    });
                }
                if (item.name == "layout")
                {
                    foreach (string tmpItem in tmpItems)
                    {
                        GameObject mItem = GameObject.Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Quest/Materials_Item")) as GameObject;
                        mItem.transform.SetParent(item.transform, false);
                        RectTransform[] items = mItem.GetComponentsInChildren<RectTransform>();
                        foreach (var child in items)
                        {
                            switch (child.name)
                            {
                                case "icon":
                                    child.GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>(ControlsBase<ItemControls>.Instance.getItemIconStr(tmpItem));
                                    break;
                                case "num":
                                    ItemStruct[] its = ControlsBase<ItemControls>.Instance.getItemInfos(tmpItem);
                                    // Shows the count of the first item parsed from that reward
                                    // entry.
                                    child.GetComponent<Text>().text = "x" + its[0].nums;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }

    //能量恢复
    private void RecoveryEnergy()
    {
        // Adds one point and restarts the clock, so the next point needs a full 900 units.
        m_Energy += 1;
        m_RecoveryStartTime = TimeUtil.GetTimeStamp(true);
    }

    //地格走
    private void FloorMove()
    {
        //向右移动
        if (transformStopPos.x - this.gameObject.transform.localPosition.x >= 30f)
        {
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x + 30, this.gameObject.transform.localPosition.y);
            m_GridEndPos += new Vector2(1f, 0f);
            // x is clamped to row.y - 1 because the footprint extends one column to the right, and
            // the sprite snaps onto that edge cell.
            if (m_GridEndPos.x >= ((int)GameView.row.y - 1))
            {
                this.gameObject.transform.localPosition = new Vector3(ViewBase<GameView>.Instance.m_FloorGridPos[((int)GameView.row.y - 1) + "," + m_GridEndPos.y].x, ViewBase<GameView>.Instance.m_FloorGridPos[((int)GameView.row.y - 1) + "," + m_GridEndPos.y].y) + m_Offset;
                m_GridEndPos = new Vector2((int)GameView.row.y - 1, m_GridEndPos.y);
            }
        }
        //向左移动
        if (transformStopPos.x - this.gameObject.transform.localPosition.x <= -30f)
        {
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x - 30, this.gameObject.transform.localPosition.y);
            m_GridEndPos += new Vector2(-1f, 0f);
            if (m_GridEndPos.x <= (int)GameView.row.x)
            {
                this.gameObject.transform.localPosition = new Vector3(ViewBase<GameView>.Instance.m_FloorGridPos[GameView.row.x + "," + m_GridEndPos.y].x, ViewBase<GameView>.Instance.m_FloorGridPos[GameView.row.x + "," + m_GridEndPos.y].y) + m_Offset;
                m_GridEndPos = new Vector2((int)GameView.row.x, m_GridEndPos.y);
            }
        }
        //向下移动
        if (transformStopPos.y - this.gameObject.transform.localPosition.y >= 30f)
        {
            // Moving down on screen adds 30 to local y but lowers grid y by one, so grid y and
            // screen y run opposite ways.
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y + 30);
            m_GridEndPos += new Vector2(0f, -1f);
            // y is clamped to col.x + 2 because the footprint reaches two rows below the anchor.
            if (m_GridEndPos.y <= GameView.col.x + 2)
            {
                this.gameObject.transform.localPosition = new Vector3(ViewBase<GameView>.Instance.m_FloorGridPos[m_GridEndPos.x + "," + ((int)GameView.col.x + 2)].x, ViewBase<GameView>.Instance.m_FloorGridPos[m_GridEndPos.x + "," + ((int)GameView.col.x + 2)].y) + m_Offset;
                m_GridEndPos = new Vector2(m_GridEndPos.x, (int)GameView.col.x + 2);
            }
        }
        //向上移动
        if (transformStopPos.y - this.gameObject.transform.localPosition.y <= -30f)
        {
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y - 30);
            m_GridEndPos += new Vector2(0f, 1f);
            if (m_GridEndPos.y >= (int)GameView.col.y)
            {
                this.gameObject.transform.localPosition = new Vector3(ViewBase<GameView>.Instance.m_FloorGridPos[m_GridEndPos.x + "," + (int)GameView.col.y].x, ViewBase<GameView>.Instance.m_FloorGridPos[m_GridEndPos.x + "," + (int)GameView.col.y].y) + m_Offset;
                m_GridEndPos = new Vector2(m_GridEndPos.x, (int)GameView.col.y);
            }
        }

        // Placement is allowed when every footprint cell is free or already held by this
        // adventurer. FloorMove only checks this and does not write m_FloorGridData.
        bool isPlace = true;
        for (int i = 0; i < m_Shape.Length; i++)
        {
            if (ViewBase<GameView>.Instance.m_FloorGridData[((int)m_GridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_GridEndPos.y + (int)m_Shape[i].y)] != 0 && ViewBase<GameView>.Instance.m_FloorGridData[((int)m_GridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_GridEndPos.y + (int)m_Shape[i].y)] != m_npcID)
            {
                isPlace = false;
                break;
            }
        }
        // Valid spots restore each part's stored colour; invalid ones tint the whole skeleton red.
        if (isPlace)
        {
            for (int i = 0; i < m_OutFit.Length; i++)
            {
                NpcOutfitDefine info = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_OutFit[i]);
                m_skin.skeleton.FindSlot(info.Part).SetColor(new Color(m_OutfitRGB[i].x, m_OutfitRGB[i].y, m_OutfitRGB[i].z));
            }
        }
        else
        {
            for (int i = 0; i < m_OutFit.Length; i++)
            {
                NpcOutfitDefine info = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_OutFit[i]);
                m_skin.skeleton.FindSlot(info.Part).SetColor(Color.red);
            }
        }
    }

    //走格子
    public void NpcMove()
    {
        // Editing or leaving the scene ends the walk chain, because NpcMove is not called again.
        if (ViewBase<GameView>.Instance.m_IsEditMode)
        {
            m_skin.state.SetAnimation(0, "idle_01", true);
            return;
        }
        if (!m_IsInScene)
        {
            m_skin.state.SetAnimation(0, "idle_01", true);
            return;
        }
        if (m_GridEndPos != m_MoveEndPos)
        {
            // Each step reruns the full search from the current cell.
            if (Count(m_GridEndPos, m_MoveEndPos))
            {
                List<Vector2> list = ShowResult();
                if (list.Count > 0)
                {
                    bool isPlace = true;
                    for (int i = 0; i < m_Shape.Length; i++)
                    {
                        // The next step is taken only if its whole footprint exists on the floor
                        // and is free or held by this adventurer.
                        if (!ViewBase<GameView>.Instance.m_FloorGridData.ContainsKey(((int)list[0].x + (int)m_Shape[i].x) + "," + ((int)list[0].y + (int)m_Shape[i].y)))
                        {
                            isPlace = false;
                            break;
                        }
                        if (ViewBase<GameView>.Instance.m_FloorGridData[((int)list[0].x + (int)m_Shape[i].x) + "," + ((int)list[0].y + (int)m_Shape[i].y)] != 0)
                        {
                            if (ViewBase<GameView>.Instance.m_FloorGridData[((int)list[0].x + (int)m_Shape[i].x) + "," + ((int)list[0].y + (int)m_Shape[i].y)] != m_npcID)
                            {
                                isPlace = false;
                                break;
                            }
                        }
                    }
                    if (isPlace)
                    {
                        for (int i = 0; i < m_Shape.Length; i++)
                        {
                            // The old footprint is cleared, and only the new anchor cell is
                            // marked. The full footprint is written again when the walk stops.
                            ViewBase<GameView>.Instance.m_FloorGridData[((int)m_GridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_GridEndPos.y + (int)m_Shape[i].y)] = 0;
                        }
                        // Faces the direction of horizontal movement; purely vertical steps keep
                        // the current facing.
                        if (list[0].x - m_GridEndPos.x > 0)
                        {
                            this.transform.localScale = new Vector3(-1, 1);
                            m_QuestLabel.transform.localScale = new Vector3(-1, 1);
                        }
                        if (list[0].x - m_GridEndPos.x < 0)
                        {
                            this.transform.localScale = Vector3.one;
                            m_QuestLabel.transform.localScale = Vector3.one;
                        }
                        m_GridEndPos = list[0];
                        m_GridStartPos = list[0];
                        ViewBase<GameView>.Instance.m_FloorGridData[(int)m_GridEndPos.x + "," + (int)m_GridEndPos.y] = m_npcID;
                        // A 0.15-second linear step, then a save and a recursive call that takes
                        // the next step.
                        DOTween.Sequence().Append(this.gameObject.transform.DOLocalMove(ViewBase<GameView>.Instance.m_FloorGridPos[(int)list[0].x + "," + (int)list[0].y] + m_Offset, .15f).SetEase(Ease.Linear)).AppendCallback(() =>
                        {
                            Util.Singleton<SaveDataManager>.Instance.SaveDate();
                            NpcMove();
                        });
                    }
                    else
                    {
                        // A blocked step restores the footprint at the current cell, resets the
                        // wander timer and goes idle.
                        for (int i = 0; i < m_Shape.Length; i++)
                        {
                            ViewBase<GameView>.Instance.m_FloorGridData[((int)m_GridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_GridEndPos.y + (int)m_Shape[i].y)] = m_npcID;
                        }
                        moveDeltaTime = 0;
                        m_IsMove = false;
                        m_skin.state.SetAnimation(0, "idle_01", true);
                    }
                }
            }
            else
            {
                // No path: the adventurer stays, re-marks its footprint and waits for the next
                // wander.
                for (int i = 0; i < m_Shape.Length; i++)
                {
                    ViewBase<GameView>.Instance.m_FloorGridData[((int)m_GridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_GridEndPos.y + (int)m_Shape[i].y)] = m_npcID;
                }
                moveDeltaTime = 0;
                m_IsMove = false;
                m_skin.state.SetAnimation(0, "idle_01", true);
            }
        }
        else
        {
            // Reached the goal: the walk ends the same way as when it is blocked.
            for (int i = 0; i < m_Shape.Length; i++)
            {
                ViewBase<GameView>.Instance.m_FloorGridData[((int)m_GridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_GridEndPos.y + (int)m_Shape[i].y)] = m_npcID;
            }
            moveDeltaTime = 0;
            m_IsMove = false;
            m_skin.state.SetAnimation(0, "idle_01", true);
        }
    }

    //话列表
    private List<int> getChatList()
    {
        List<int> list = new List<int>();
        // The number of talk lines in the table.
        int maxChats = Util.Singleton<FileDataManager>.Instance.m_AdventurersTalksData.Count;//总共话数
        // Holds talk ids already taken, so new picks avoid them.
        Hashtable chatHash = new Hashtable();//DIC找话
        List<Npc> npcList = ControlsBase<NpcControl>.Instance.GetAllNpcObj();
        // A copy of the adventurer registry, sorted by id.
        Dictionary<int, Npc> dic = ControlsBase<NpcControl>.Instance.m_dictNpcObj.OrderBy(o => o.Key).ToDictionary(p => p.Key, o => o.Value);
        //算话第一步：每10个搭档的话数量
        if (dic.Count * 10 >= maxChats)
        {
            int oneChatNpc = npcList.Count * 10 / maxChats;//计算每10个搭档的话数量
            chatHash.Clear();
            foreach (var item in dic)
            {
                int itemKey = 0;
                if (itemKey >= oneChatNpc * 10 && itemKey <= dic.Count)
                {
                    foreach (var list1 in dic[itemKey - 1].m_ChatList)
                    {
                        chatHash.Add(list1, list1);
                    }
                }
            }
        }
        else
        {
            // Collects every line the existing adventurers hold, so the new one avoids them.
            foreach (Npc npc in npcList)
            {
                foreach (var list1 in npc.m_ChatList)
                {
                    // Two adventurers can share a line, so a line already held is set again.
                    chatHash[list1] = list1;
                }
            }
        }
        //算话第二步：判断话够不够
        int maxLevel = 10 + npcList.Count * 10;
        // The target size is 10 plus 10 per adventurer, wrapped into the range 10 to 100. For
        // example, 3 adventurers give 40, 9 give 100 and 10 give 110 % 100 = 10.
        if (npcList.Count > 0 && maxLevel % 100 == 0)
        {
            maxLevel = 100;
        }
        else
        {
            maxLevel = maxLevel % 100;
        }
        int count = 0;
        // Draws ids from 1 to 100 until the set reaches the target. The returned list holds only
        // the new ids, so it is empty when the taken lines already meet the target.
        while (chatHash.Count < maxLevel)
        {
            int tmp = UnityEngine.Random.Range(1, 101);
            if (!chatHash.ContainsValue(tmp))
            {
                if (tmp != 0)
                {
                    chatHash.Add(tmp, tmp);
                    list.Add(tmp);
                }
            }
            count++;
        }
        return list;
    }

	//取名
    private string getNpcName()
    {
        // The integer Random.Range picks an index from 1 up to Count - 1, because the upper bound
        // is exclusive. That entry's AdventurerNameCN becomes the name.
        string npcname = Util.Singleton<FileDataManager>.Instance.m_AdventurerNameData[UnityEngine.Random.Range(1, Util.Singleton<FileDataManager>.Instance.m_AdventurerNameData.Count)].AdventurerNameCN;
        return npcname;
    }
}
