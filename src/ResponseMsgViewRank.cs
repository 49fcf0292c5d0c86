/// <summary>
/// 查看排行返回
/// </summary>
public class ResponseMsgViewRank : ResponseMsgBase
{
}
