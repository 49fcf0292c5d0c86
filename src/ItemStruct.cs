/// <summary>
/// 物品信息，由 "tp-id-nums-ex" 解析而来
/// </summary>
public struct ItemStruct
{
    public int tp;
    public int id;
    public int nums;
    public int ex;
}
