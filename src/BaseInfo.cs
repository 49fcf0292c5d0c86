/// <summary>
/// Plain data holder of public fields; room and table ids start at -1, and every other field starts
/// at its type default.
/// </summary>
public class BaseInfo
{
	public int dwUserID;
	public int wChairID;
	public short wKindID;
	public ushort wServerID;
    public int wRoomID = -1;
    public int wTableID = -1; 	
	public short wGameGenre;
	public short wChairCount;
	public int dwVideoAddr;

	public string szKindName;
	public string szServerName;
	public byte cbBufferLen;
	public byte[] szOprionBuf;
}
