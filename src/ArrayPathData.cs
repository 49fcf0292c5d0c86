/*
 * Plain data record for how fish follow a path: timing, count, speed, lifetime, per-axis flips and
 * offsets, scale, direction and three rotation sets. It has no behavior, and CMD_Fish_Data holds
 * one by reference.
 */
using UnityEngine;

public class ArrayPathData
{
    public int m_pathIndex;
    public float m_startPercentage;
    public float m_endPercentage;
    public int m_startTime;
    public int m_durationTime;
    public int m_fishIndex;
    public int m_fishCount;
    public float m_fishSpeed;
    public int m_lifeTimeEx;
    public float m_lifeTimePert;
    public bool m_bFlipX;
    public bool m_bFlipY;
    public bool m_bFlipZ;
    public float m_flipX;
    public float m_flipY;
    public float m_flipZ;
    public float m_offsetX;
    public float m_offsetY;
    public float m_offsetZ;
    public int m_rotateIndex;
    public int m_rotateAngle;
    public int m_rotateIndex2;
    public int m_rotateAngle2;
    public int m_rotateIndex3;
    public int m_rotateAngle3;
    /// <summary>
    /// Fields with non-zero defaults: scale, each rotate plane and m_handleOrder start at 1, and
    /// the string fields start empty rather than null.
    /// </summary>
    public float m_fishScale = 1;
    public string m_fishDir = string.Empty;
    public string m_rotatePoint = string.Empty;
    public int m_rotatePlane = 1;
    public string m_rotatePoint2 = string.Empty;
    public int m_rotatePlane2 = 1;
    public string m_rotatePoint3 = string.Empty;
    public int m_rotatePlane3 = 1;
    public int m_handleOrder = 1;
}
