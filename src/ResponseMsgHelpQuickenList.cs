/// <summary>
/// 帮助加速列表返回
/// </summary>
public class ResponseMsgHelpQuickenList : ResponseMsgBase
{
}
