/// <summary>
/// 查看酒馆返回
/// </summary>
public class ResponseMsgViewPub : ResponseMsgBase
{
}
