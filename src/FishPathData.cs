/*
 * Plain record of one fish path. m_nodeData starts empty, and m_nodeCount is a separate field this
 * class never syncs with it. m_showActPert defaults to -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class FishPathData
{
    public int m_pathIndex;
    public int m_nodeCount;
    public float m_pathLenght;
    public int m_bForanePath;
    public int m_bFixedPath;
    public List<Vector3> m_nodeData = new List<Vector3>();
    public string m_lastAmendTime = string.Empty;
    public float m_showActPert = -1f;
}
