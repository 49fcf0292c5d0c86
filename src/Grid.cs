/*
 * Describes one pathfinding cell by its coordinates, its f, g and h costs, a type and a parent
 * link, and orders cells by f alone for sorting.
 */
using System;

//代表每个块，包含一些寻路计算用到的数据，及块的类型
public class Grid : System.IComparable
{
    //横纵坐标
    public int x;
    public int y;
    //当前块所有行走到目的地的路径估值
    public int f;
    //当前块到起始块的估值
	public int g;
    //当前块到目标块的估值
	public int h;
    //格的类型（可走、不可走）
	public GridType type;
    //父引用
	public Grid parent;

    public Grid(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    //比较大小的。用于在冒泡排序中取出最小的那个
    public int CompareTo(object obj)
    {
        // A non-Grid argument throws InvalidCastException; equal f values return 0.
        Grid target = (Grid)obj;
        if (this.f < target.f)
            return -1;
        else if (this.f > target.f)
            return 1;
        return 0;
    }
}
