/// <summary>
/// Plain record of one fish's spawn values, mixing short, byte, int and float fields; arrayPathData
/// is a reference that stays null until assigned.
/// </summary>
public class CMD_Fish_Data
{
    public int dwFishID;
    public short cbKind;
    public short cbPathIndex;
    public short wMultiple;
    public float fSpeed;
    public int dwTime;
    public byte cbMask;
    public int sOffsetX;
    public int sOffsetY;
    public int nDeflectedPointIndex;
    public float fDeflectedAngle;
    public float fScale;
    public byte cbArrayIndex;
    public byte cbArrayPathIndex;
    public int nGroupID;
    public ArrayPathData arrayPathData;
    public byte cbReverse;
}
