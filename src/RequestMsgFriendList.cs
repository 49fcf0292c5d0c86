/*
 * Builds the request for FRIEND_FRIEND_LIST_2001_GID. Its only payload field is UserId, and
 * getData returns the payload serialized as JSON.
 */
using UnityEngine;

/// <summary>
/// 朋友列表
/// </summary>
public class RequestMsgFriendList : RequestMsgBase
{
    public RequestMsgFriendList()
    {
        m_Type = 0;
        m_ActionId = (int)ConstDefine.Net_ActionID.FRIEND_FRIEND_LIST_2001_GID;
        m_Data = new Data();
    }
    public void setUserId(string id)
    {
        ((Data)m_Data).UserId = id;
    }
    public override object getData()
    {
        return JsonUtility.ToJson(m_Data);
    }
    [System.Serializable]
    class Data
    {
        public string UserId;
    }
}
