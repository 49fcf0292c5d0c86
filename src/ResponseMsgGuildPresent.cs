/// <summary>
/// 公会赠送返回
/// </summary>
public class ResponseMsgGuildPresent : ResponseMsgBase
{
}
