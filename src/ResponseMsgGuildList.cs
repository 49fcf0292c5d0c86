/// <summary>
/// 公会主界面返回
/// </summary>
public class ResponseMsgGuildList : ResponseMsgBase
{
}
