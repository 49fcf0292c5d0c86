/// <summary>
/// 解散公会返回
/// </summary>
public class ResponseMsgDissolutionGuild : ResponseMsgBase
{
}
