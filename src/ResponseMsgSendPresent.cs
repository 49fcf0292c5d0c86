/// <summary>
/// 赠送礼物返回
/// </summary>
public class ResponseMsgSendPresent : ResponseMsgBase
{
}
