/// <summary>
/// 加入公会会员列表返回
/// </summary>
public class ResponseMsgApplyList : ResponseMsgBase
{
}
