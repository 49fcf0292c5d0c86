/// <summary>
/// 排行信息返回
/// </summary>
public class ResponseMsgRankInfo : ResponseMsgBase
{
}
