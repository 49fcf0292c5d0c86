/// <summary>
/// 加入公会返回
/// </summary>
public class ResponseMsgJoinGuild : ResponseMsgBase
{
}
