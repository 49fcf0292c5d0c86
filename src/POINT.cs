/*
 * Plain value pair of 64-bit x and y coordinates.
 */
using UnityEngine;

/// <summary>
/// 自己定义一个坐标系
/// </summary>
public struct POINT
{
    public long x;
    public long y;
    public POINT(long X, long Y)  
    {  
        x = X;
        y = Y;
    }
}
