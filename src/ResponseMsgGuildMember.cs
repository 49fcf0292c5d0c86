/// <summary>
/// 公会成员列表返回
/// </summary>
public class ResponseMsgGuildMember : ResponseMsgBase
{
}
