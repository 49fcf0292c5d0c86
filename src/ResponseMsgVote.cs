/// <summary>
/// 投票返回
/// </summary>
public class ResponseMsgVote : ResponseMsgBase
{
}
