/*
 * Shows this furniture item's build countdown and lets the player drag it across the floor or wall
 * grid one 30-unit cell at a time, tinting it green or red for whether it may be placed. Init must
 * run first, because InitShape fills the footprint in m_Shape and the desktop cells that FloorMove
 * and WallMove read. onClickLongPress enters edit mode and seeds the drag state. Update then adds
 * each frame's pointer movement to a target position and passes it to FloorMove or WallMove, which
 * move the item, clamp it, update its grid anchor and test its footprint against GameView's shared
 * occupancy dictionaries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Furniture : MonoBehaviour
{
	public Image m_Schedule;
	public Text m_ScheduleTime;
    public Image m_TouchTime;
	/// <summary>
	/// Cells on this item's top surface that other items may stand on, keyed "x,y" relative to this
	/// item's grid anchor. InitShape adds each cell with 0 (free), and FloorMove accepts a cell
	/// holding 0 or the moving item's own id.
	/// </summary>
	public Dictionary<string, int> m_DesktopData = new Dictionary<string, int>();
	public Dictionary<int,int> m_DictChild = new Dictionary<int, int>();
    public bool m_IsCreate = true;
	public int m_furnitureID;
	public int m_furnitureType;
	public int m_fatherId;
	public Vector3 m_Offset = Vector3.zero;
    /// <summary>
    /// 2 sends drags in Update to the floor grid; any other value uses the wall grid.
    /// </summary>
    public int m_LocationType = 2;
	
	public Vector2 m_InFloorGridStartPos;
	/// <summary>
	/// Grid cell of the item's anchor on the floor; each footprint cell is this plus one m_Shape
	/// offset.
	/// </summary>
	public Vector2 m_InFloorGridEndPos;
	public Vector2 m_InWallGridStartPos;
	/// <summary>
	/// Wall counterpart of the floor anchor, used only by WallMove.
	/// </summary>
	public Vector2 m_InWallGridEndPos;
    /// <summary>
    /// These flags count as set only when equal to 1: m_IsRug selects the rug occupancy grid,
    /// m_IsCanPlace lets this item rest on another item's desktop, and m_IsHaveDesktop lets other
    /// items rest on this one.
    /// </summary>
    public int m_IsRug = 2;
	public int m_IsCanPlace = 2;
	public int m_IsHaveDesktop = 1;

    /// <summary>
    /// Footprint as whole-cell offsets from the anchor. Both move methods read it, so InitShape
    /// must have filled it before any drag.
    /// </summary>
    public Vector2[] m_Shape;
    public Vector2 m_InFatherPos;
    public bool m_IsInScene = true;
    public int m_furnitureToward;

	/// <summary>
	/// Pointer position from the previous frame. A negative x marks that no drag step is in
	/// progress, and neoPosition holds that (-1,-1) marker.
	/// </summary>
	private Vector3 startPosition;
	private Vector3 stopPosition;
	private Vector3 neoPosition;
	private Vector3 start, stop, step,pstart,pstop,pstep;
	/// <summary>
	/// Local-space target that pointer movement is added to; the item's real position follows it in
	/// whole cells.
	/// </summary>
	private Vector3 transformStopPos;
    private Vector2 size;
	public bool m_IsRotate;
    public bool m_IsComplete;

	void Start ()
	{
	}

	void Update ()
	{
		// Hide the touch timer whenever the pointer is up or the view reports movement.
		if (!ViewBase<GameView>.Instance.m_isTouchDown || ViewBase<GameView>.Instance.m_IsMove)
		{
            if (m_TouchTime!=null)
            {
                m_TouchTime.gameObject.SetActive(false);
            }
		}
	    if (m_IsComplete)
	    {
            m_Schedule.gameObject.SetActive(false);
        }
		else if (ControlsBase<CreateControl>.Instance.GetCreateObj(m_furnitureID)!=null &&m_Schedule!=null)
		{
            CreateInfo info = ControlsBase<CreateControl>.Instance.GetCreateObj(m_furnitureID).m_CreateInfo;
		    long nowTime = TimeUtil.GetTimeStamp(true);
            // Remaining time = Time - elapsed - AccelerateTime, all in TimeUtil timestamp units.
            // For example, Time 600, started 300 ago, with 100 accelerated, leaves 200, so
            // fillAmount is 200/600 ≈ 0.33.
            float vv = info.Time - (nowTime - info.StartTime) - info.AccelerateTime;
            m_ScheduleTime.text = "" + TimeUtil.GetSecondString((long)vv);
		    m_Schedule.fillAmount = (vv) / info.Time;
            m_Schedule.gameObject.SetActive(true);
            // When the time has run out, the bar hides even though its text was just set.
            if (vv <= 0)
	        {
                m_Schedule.gameObject.SetActive(false);
	        }
		}
        else if (ControlsBase<CreateControl>.Instance.getCreateInfoList().Count > 0)
		{
            // Only the first entry with a matching Id is used. If none matches, the schedule keeps
            // the state it had in the previous frame.
            foreach (CreateInfo info in ControlsBase<CreateControl>.Instance.getCreateInfoList())
            {
                if (info.Id == this.m_furnitureID)
                {
                    if (m_Schedule != null)
                    {
                        CreateInfo vo = info;
                        if (vo.isComplete)
                        {
                            m_Schedule.gameObject.SetActive(false);
                            break;
                        }
                        long nowTime = TimeUtil.GetTimeStamp(true);
                        float vv = vo.Time - (nowTime - vo.StartTime) - vo.AccelerateTime;
                        m_ScheduleTime.text = "" + TimeUtil.GetSecondString((long)vv);
                        m_Schedule.fillAmount = (vv) / vo.Time;
                        m_Schedule.gameObject.SetActive(true);
                        if (vv <= 0)
                        {
                            m_Schedule.gameObject.SetActive(false);
                        }
                        break;
                    }
                }
            }
		}
        else
		{
            m_Schedule.gameObject.SetActive(false);
        }
		// Dragging applies only to the item that GameView is editing.
		if (ViewBase<GameView>.Instance.m_IsEditMode && ViewBase<GameView>.Instance.m_EditId == m_furnitureID)
		{
			if (Input.GetMouseButton(0) && ViewBase<GameView>.Instance.m_isTouchDown)
			{
			    stopPosition = Input.mousePosition;
				// A negative x means the drag was reset on release, so this frame only records the
				// pointer as the new start and moves nothing.
				if (startPosition.x < 0)
				{
					startPosition = stopPosition;
				}
				else
				{
					// step is the previous pointer position minus the current one, so subtracting
					// it below adds the pointer's movement to the target.
					step = startPosition - stopPosition;
					startPosition = stopPosition;
					// Movements under 2 units on both axes are dropped as jitter. Because the
					// start was already advanced, these small moves are lost rather than
					// accumulated.
					if (step.x < 2 && step.y < 2 && step.x > -2 && step.y > -2)
					{
						return;
					}
					step = step  * 1;
					transformStopPos = new Vector3(transformStopPos.x - step.x, transformStopPos.y - step.y);
                    // Cached for the edge clamps in FloorMove and WallMove.
                    size = GetComponent<RectTransform>().sizeDelta;
                    if (m_LocationType == 2)
                    {
                        FloorMove();
                    }
                    else
                    {
                        WallMove();
                    }
				}
			}
			else
			{
                // On release, restore the negative marker so the next press starts a fresh drag
                // instead of jumping by the distance the pointer moved while up.
                if(startPosition.x >= 0)
                {
                    startPosition = neoPosition;
                }
			}
		}
	}

    /// <summary>
    /// 家具地板移动
    /// </summary>
	private void FloorMove()
	{
        // Each axis moves by one 30-unit cell per call, and only when the target is at least a
        // full cell away. A larger gap closes over later frames.
        if (transformStopPos.x - transform.localPosition.x >= 30)
		{
            transform.localPosition = new Vector3(transform.localPosition.x + 30, transform.localPosition.y) + m_Offset;
			m_InFloorGridEndPos += new Vector2(1, 0);
            // The right clamp keeps the whole width on the grid. The width in cells is
            // Round(size.x / 30), so a 90-unit sprite stops 60 units left of the last column's
            // position, with its anchor at column row.y - 2.
            if (transform.localPosition.x > ViewBase<GameView>.Instance.m_FloorGridPos[GameView.row.y + "," + 0].x - Mathf.Round(size.x / 30) * 30 + 30)
			{
                transform.localPosition =new Vector3(ViewBase<GameView>.Instance.m_FloorGridPos[GameView.row.y + "," + 0].x - Mathf.Round(size.x / 30) * 30 + 30, transform.localPosition.y) + m_Offset;
			    m_InFloorGridEndPos = new Vector2(GameView.row.y + 1 - Mathf.Round(size.x/30), m_InFloorGridEndPos.y);
			}
		}
        if (transformStopPos.x - transform.localPosition.x <= -30)
		{
            transform.localPosition = new Vector3(transform.localPosition.x - 30, transform.localPosition.y) + m_Offset;
			m_InFloorGridEndPos += new Vector2(-1, 0);
            // The left clamp stops at column row.x.
            if (transform.localPosition.x < ViewBase<GameView>.Instance.m_FloorGridPos[GameView.row.x + "," + 0].x)
			{
				transform.localPosition =  new Vector3(ViewBase<GameView>.Instance.m_FloorGridPos[GameView.row.x + "," + 0].x, transform.localPosition.y) + m_Offset;
                m_InFloorGridEndPos = new Vector2(GameView.row.x, m_InFloorGridEndPos.y);
			}
		}
        // Moving up on screen lowers the floor row index.
        if (transformStopPos.y - transform.localPosition.y >= 30)
		{
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 30) + m_Offset;
			m_InFloorGridEndPos += new Vector2(0, -1);
            // If the first footprint cell now falls outside FloorGridPos, the move is undone by
            // snapping to anchor row + 1. That is the row below, since this branch only runs when
            // the added offset is 0.
            if (m_Shape[m_Shape.Length - 1].y == 0)
            {
                if (!ViewBase<GameView>.Instance.m_FloorGridPos.ContainsKey((m_InFloorGridEndPos.x + m_Shape[0].x) + "," + (m_InFloorGridEndPos.y + m_Shape[0].y)))
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, ViewBase<GameView>.Instance.m_FloorGridPos[m_InFloorGridEndPos.x + "," + (m_InFloorGridEndPos.y + 1 + m_Shape[m_Shape.Length - 1].y)].y) + m_Offset;
                    m_InFloorGridEndPos = new Vector2(m_InFloorGridEndPos.x, m_InFloorGridEndPos.y + 1 + m_Shape[m_Shape.Length - 1].y);
                }
            }
		    else
            {
                if (!ViewBase<GameView>.Instance.m_FloorGridPos.ContainsKey((m_InFloorGridEndPos.x + m_Shape[0].x) + "," + (m_InFloorGridEndPos.y + m_Shape[0].y)))
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, ViewBase<GameView>.Instance.m_FloorGridPos[m_InFloorGridEndPos.x + "," + (m_InFloorGridEndPos.y + 1)].y) + m_Offset;
                    m_InFloorGridEndPos = new Vector2(m_InFloorGridEndPos.x, m_InFloorGridEndPos.y + 1);
                }
            }
		}
        // Moving down raises the row index, which is clamped at row col.y.
        if (transformStopPos.y - transform.localPosition.y <= -30)
		{
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 30) + m_Offset;
			m_InFloorGridEndPos += new Vector2(0, 1);
            if (transform.localPosition.y < ViewBase<GameView>.Instance.m_FloorGridPos[0 + "," + GameView.col.y].y)
			{
				transform.localPosition =  new Vector3(transform.localPosition.x, ViewBase<GameView>.Instance.m_FloorGridPos[0 + "," + GameView.col.y].y) + m_Offset;
                m_InFloorGridEndPos = new Vector2(m_InFloorGridEndPos.x, GameView.col.y);
			}
		}

        // tf records the id of the first other item found in a floor footprint cell; it stays 0
        // when the rug grid is checked.
        int tf = 0;
        bool go = true;
		// A footprint cell blocks if it holds an id that is neither 0 nor this item's. The
		// Dictionary indexer throws KeyNotFoundException for a key it lacks, so every footprint
		// cell must be on the grid.
		for (int i = 0; i < m_Shape.Length; i++)
		{
		    if (m_IsRug == 1)
		    {
                if (ViewBase<GameView>.Instance.m_RugGridData[((int)m_InFloorGridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_InFloorGridEndPos.y + (int)m_Shape[i].y)] != 0) 
                {    
                    if(ViewBase<GameView>.Instance.m_RugGridData[((int)m_InFloorGridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_InFloorGridEndPos.y + (int)m_Shape[i].y)] != m_furnitureID) {go = false; break;}
                }
            }
            else
            {
                if (ViewBase<GameView>.Instance.m_FloorGridData[((int)m_InFloorGridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_InFloorGridEndPos.y + (int)m_Shape[i].y)] != 0) 
                {    
                    if(ViewBase<GameView>.Instance.m_FloorGridData[((int)m_InFloorGridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_InFloorGridEndPos.y + (int)m_Shape[i].y)] != m_furnitureID) {go = false; tf = ViewBase<GameView>.Instance.m_FloorGridData[((int)m_InFloorGridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_InFloorGridEndPos.y + (int)m_Shape[i].y)]; break;}
                }
            }
		}

        // A blocked spot is still allowed if the blocker has a desktop and this item may sit on
        // one. Every footprint cell, taken relative to the blocker's anchor, must then be a
        // desktop cell that is free or already this item's. For example, anchors (5,3) and (4,2)
        // give (1,1), so offset (0,0) needs key "1,1".
        if (!go)
        {
            Furniture fur = ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(tf);
            if (fur != null && fur.m_IsHaveDesktop == 1 && m_IsCanPlace == 1)
            {
                go = true;
                Vector2 myPostion = m_InFloorGridEndPos - fur.m_InFloorGridEndPos;
                for (int j = 0; j < m_Shape.Length; j++)
                {
                    if (!fur.m_DesktopData.ContainsKey(((int)myPostion.x + (int)m_Shape[j].x) + "," + ((int)myPostion.y + (int)m_Shape[j].y))) { go = false; break; }
                    if (fur.m_DesktopData[((int)myPostion.x + (int)m_Shape[j].x) + "," + ((int)myPostion.y + (int)m_Shape[j].y)] != 0 && fur.m_DesktopData[((int)myPostion.x + (int)m_Shape[j].x) + "," + ((int)myPostion.y + (int)m_Shape[j].y)] != m_furnitureID) { go = false; break; }
                }
            }
        }
        // The tint is this method's only result: green when the spot can be used, red when it is
        // blocked.
        if (go)
        {
            GetComponent<Image>().color = Color.green;
        }
        else
        {
            GetComponent<Image>().color = Color.red;
        }
	}

    /// <summary>
    /// 家具墙壁移动
    /// </summary>
	private void WallMove()
	{
        // Same cell stepping and clamping as FloorMove but on the wall grid, where rows count
        // upward and there is no desktop fallback.
        if (transformStopPos.x - transform.localPosition.x >= 30)
		{
            transform.localPosition = new Vector3(transform.localPosition.x + 30, transform.localPosition.y) + m_Offset;
            m_InWallGridEndPos += new Vector2(1, 0);
            if (transform.localPosition.x > ViewBase<GameView>.Instance.m_WallGridPos[GameView.row.y + "," + 0].x - Mathf.Round(size.x / 30) * 30 + 30)
            {
                transform.localPosition = new Vector3(ViewBase<GameView>.Instance.m_WallGridPos[GameView.row.y + "," + 0].x - Mathf.Round(size.x / 30) * 30 + 30, transform.localPosition.y) + m_Offset;
                m_InWallGridEndPos = new Vector2(GameView.row.y + 1 - Mathf.Round(size.x / 30), m_InWallGridEndPos.y);
            }
		}
        if (transformStopPos.x - transform.localPosition.x <= -30)
		{
            transform.localPosition = new Vector3(transform.localPosition.x - 30, transform.localPosition.y) + m_Offset;
            m_InWallGridEndPos += new Vector2(-1, 0);
            if (transform.localPosition.x < ViewBase<GameView>.Instance.m_WallGridPos[GameView.row.x + "," + 0].x)
			{
				transform.localPosition =  new Vector3(ViewBase<GameView>.Instance.m_WallGridPos[GameView.row.x + "," + 0].x, transform.localPosition.y) + m_Offset;
                m_InWallGridEndPos = new Vector2(GameView.row.x, m_InWallGridEndPos.y);
			}
		}
        if (transformStopPos.y - transform.localPosition.y >= 30)
        {
            // Type 0 items never move upward on the wall.
            if (m_furnitureType != 0) {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 30) + m_Offset;
                m_InWallGridEndPos += new Vector2(0, 1);
                // The top clamp keeps the whole height on the wall, with the anchor row at
                // wallCol.y + 1 - Round(size.y / 30).
                if (transform.localPosition.y > ViewBase<GameView>.Instance.m_WallGridPos[0 + "," + GameView.wallCol.y].y - Mathf.Round(size.y / 30) * 30 + 30) {
                    transform.localPosition = new Vector3(transform.localPosition.x, ViewBase<GameView>.Instance.m_WallGridPos[0 + "," + GameView.wallCol.y].y - Mathf.Round(size.y / 30) * 30 + 30) + m_Offset;
                    m_InWallGridEndPos = new Vector2(m_InWallGridEndPos.x, GameView.wallCol.y + 1 - Mathf.Round(size.y / 30));
                }
            }
		}
        if (transformStopPos.y - transform.localPosition.y <= -30)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 30) + m_Offset;
            m_InWallGridEndPos += new Vector2(0, -1);
            // The bottom clamp stops at wall row wallCol.x and resets the anchor row to 0.
            if (transform.localPosition.y < ViewBase<GameView>.Instance.m_WallGridPos[0 + "," + GameView.wallCol.x].y)
			{
                transform.localPosition = new Vector3(transform.localPosition.x, ViewBase<GameView>.Instance.m_WallGridPos[0 + "," + GameView.wallCol.x].y) + m_Offset;
                m_InWallGridEndPos = new Vector2(m_InWallGridEndPos.x, 0);
			}
		}

		bool go = true;
		for (int i = 0; i < m_Shape.Length; i++)
		{
            // A wall cell blocks if it holds an id that is neither 0 nor this item's.
            if (ViewBase<GameView>.Instance.m_WallGridData[((int)m_InWallGridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_InWallGridEndPos.y + (int)m_Shape[i].y)] != 0) 
            {    
                if(ViewBase<GameView>.Instance.m_WallGridData[((int)m_InWallGridEndPos.x + (int)m_Shape[i].x) + "," + ((int)m_InWallGridEndPos.y + (int)m_Shape[i].y)] != m_furnitureID) {go = false; break;}
            }
		}
		if (go)
		{
			GetComponent<Image>().color = Color.green;
		}
		else
		{
			GetComponent<Image>().color = Color.red;
		}
	}
    public void Init()
    {
        InitShape();
    }
    private void InitShape()
    {
        // Type 0 gets a fixed 4 by 4 footprint of 16 cells and skips the data lookup.
        if (m_furnitureType == 0)
        {
            m_Shape = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, 0), new Vector2(3, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(2, 1), new Vector2(3, 1), new Vector2(0, 2), new Vector2(1, 2), new Vector2(2, 2), new Vector2(3, 2), new Vector2(0, 3), new Vector2(1, 3), new Vector2(2, 3), new Vector2(3, 3) };
        }
        else
        {
            // Other types read their craft definition by type id. int.Parse throws on any entry
            // that is not a pair of integers.
            CraftDataDefine define = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine>(m_furnitureType);
            if (!string.IsNullOrEmpty(define.Offsets))
            {
                int x = int.Parse(define.Offsets.Split(',')[0]);
                int y = int.Parse(define.Offsets.Split(',')[1]);
                m_Offset = new Vector3(x, y);
                m_Offset = Vector3.zero;
            }
            else
            {
                m_Offset = Vector3.zero;
            }
            // HorizontalSize is a '|'-separated list of "x,y" offsets; for example, "0,0|1,0"
            // gives a two-cell horizontal footprint.
            string[] shapes = define.HorizontalSize.Split('|');
            m_Shape = new Vector2[shapes.Length];
            for (int i = 0; i < shapes.Length; i++)
            {
                int x = int.Parse(shapes[i].Split(',')[0]);
                int y = int.Parse(shapes[i].Split(',')[1]);
                m_Shape[i] = new Vector2(x, y);
            }
            // TableSize lists desktop cells in the same format, each starting free. Dictionary.Add
            // throws on a repeated key, so a repeated cell or a second InitShape on the same
            // instance fails.
            if (!string.IsNullOrEmpty(define.TableSize))
            {
                string[] shapes1 = define.TableSize.Split('|');
                for (int i = 0; i < shapes1.Length; i++)
                {
                    int x = int.Parse(shapes1[i].Split(',')[0]);
                    int y = int.Parse(shapes1[i].Split(',')[1]);
                    m_DesktopData.Add(x + "," + y, 0);
                }
            }
        }
        if (m_furnitureType == 0)
        {
            gameObject.GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/Furniture/door_01");
        }
        else
        {
            gameObject.GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/CreateItem/" + m_furnitureType);
        }
        // The collider takes the sprite's native size and is centred at half that size, so the box
        // spans from the local origin to the full size.
        gameObject.GetComponent<Image>().SetNativeSize();
        Vector2 size = gameObject.GetComponent<RectTransform>().sizeDelta;
        gameObject.GetComponent<BoxCollider>().size = size;
        gameObject.GetComponent<BoxCollider>().center = size / 2;
    }
	public void onClickLongPress()
	{
		// Editing starts only when no item is already being edited. Reparenting keeps the world
		// position so the item does not jump.
		if (!ViewBase<GameView>.Instance.m_IsEditMode)
		{
			transform.SetParent(ViewBase<GameView>.Instance.m_Map.transform, true);
			ViewBase<GameView>.Instance.EnterEdit(m_furnitureID);
			startPosition = Input.mousePosition;
            stopPosition = Input.mousePosition;
			// Captured after reparenting, so the target is in the map's local space, the same
			// space the move methods compare against.
			transformStopPos = transform.localPosition;
			// The drag starts at the press point itself, while neoPosition holds the negative
			// marker that Update restores on release.
			neoPosition = new Vector2(-1, -1);
			transform.SetParent(ViewBase<GameView>.Instance.m_Map.transform, true);
		}
	}
	public void FurnitureRorate()
	{
	}
}
