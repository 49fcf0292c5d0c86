/// <summary>
/// 收到礼物返回
/// </summary>
public class ResponseMsgRecvicePresent : ResponseMsgBase
{
}
