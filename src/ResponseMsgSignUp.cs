/// <summary>
/// 报名返回
/// </summary>
public class ResponseMsgSignUp : ResponseMsgBase
{
}
