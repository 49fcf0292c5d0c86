/// <summary>
/// 登录返回
/// </summary>
public class ResponseMsgUserLogin : ResponseMsgBase
{
}
