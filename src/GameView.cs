using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏主界面：地图、顶栏、编辑模式与触摸
/// </summary>
public class GameView : ViewBase<GameView>
{
    //地板的列范围(x)、行范围(y)与墙壁的行范围
    public static Vector2 row;
    public static Vector2 col;
    public static Vector2 wallCol;

    public GameObject m_Map;

    [HideInInspector]
    public bool m_isTouchDown;
    [HideInInspector]
    public bool m_IsMove;
    [HideInInspector]
    public bool m_IsEditMode;
    [HideInInspector]
    public bool m_IsTouchNpc;
    [HideInInspector]
    public int m_EditId;

    //"x,y" 对应格子在 m_Map 中的位置
    public Dictionary<string, Vector3> m_FloorGridPos = new Dictionary<string, Vector3>();
    public Dictionary<string, Vector3> m_WallGridPos = new Dictionary<string, Vector3>();
    //"x,y" 对应格子上的物品 Id，0 为空
    public Dictionary<string, int> m_FloorGridData = new Dictionary<string, int>();
    public Dictionary<string, int> m_RugGridData = new Dictionary<string, int>();
    public Dictionary<string, int> m_WallGridData = new Dictionary<string, int>();

    public void RefreshView()
    {
    }

    public void RefreshHead()
    {
    }

    public void showNpcUI()
    {
    }

    public void HideView()
    {
    }

    public void showProgressView(bool isShow)
    {
    }

    public void EnterEdit(int id)
    {
    }

    public void CreateFurniture(int id)
    {
    }

    public void CreateNpc(int id)
    {
    }

    public void FurnitureRetract()
    {
    }
}
