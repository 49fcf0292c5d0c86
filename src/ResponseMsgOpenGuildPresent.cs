/// <summary>
/// 打开公会礼物返回
/// </summary>
public class ResponseMsgOpenGuildPresent : ResponseMsgBase
{
}
