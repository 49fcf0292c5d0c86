/*
 * Plain data classes for fish. FishConfigData holds per-kind settings such as speed, multiple
 * range, death probability fields, effects and sounds, with its numbers starting at zero and some
 * strings empty. FishPathPoint stores one point's direction, segment length, running total length
 * and position. CFishPathData groups a path id, its total length, a point count and two point
 * lists that start empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishConfigData
{
	public string m_fishName = string.Empty;
	public int m_fishKindID = 0;
	public int m_fishResID = 0;
	public float m_fishMinSpeed = 0f;
	public int m_minMultiple = 0;
	public int m_maxMultiple = 0;
	public int m_deadProb = 0;
	public int m_deadProbRange = 0;
	public int m_bonusRate = 0;
	public int m_minPathIndex = 0;
	public int m_maxPathIndex = 0;
	public int m_deadSoundID = 0;
	public string m_deadEffectID = string.Empty;
	public float m_deadEffectScale = 0f;
	public int m_frameRate = 0;
    /// <summary>
    /// m_killFishes, m_showBoss and m_soundEffectName have no initialiser and start null, unlike
    /// the other strings.
    /// </summary>
    public string[] m_killFishes;//死时杀死的鱼
    public int m_showNumber = 0;
    public string m_showBoss;//提示还有第几条
    public int m_isXuan = 0;//转
    public int particleEffectID = 0;////粒子特效ID，用于鱼移动过程中的粒子效果 断档为120

    public string tag = string.Empty;//鱼的tag，标准之异兽等
    public string m_soundEffectName;//音效名字，新需求，每种鱼发出该种鱼的声音
    public bool b_shakeScreen = false;
}

public class FishPathPoint
{
    public float m_radianDir = 0f;
    public float m_angleDir = 0f;
    public float m_length = 0f;
    public float m_totalLength = 0f;
    public float m_posX = 0f;
    public float m_posY = 0f;
}
public class CFishPathData
{
    public int m_pathId = 0;
    public float m_totalLength = 0;
    public int m_pointCount = 0;
    public List<Vector2> m_pathPointList = new List<Vector2>();
    public List<FishPathPoint> m_pathList = new List<FishPathPoint>();
}
