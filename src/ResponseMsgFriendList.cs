/// <summary>
/// 朋友列表返回
/// </summary>
public class ResponseMsgFriendList : ResponseMsgBase
{
}
