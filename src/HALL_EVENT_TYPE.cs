/// <summary>
/// 大厅事件
/// </summary>
public enum HALL_EVENT_TYPE
{
    HALL_ITEM_GET,
}
