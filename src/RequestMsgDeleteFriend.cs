/*
 * Builds the request for FRIEND_DEL_2003_GID. Its Data payload holds UserId and FriendName, filled
 * by the two setters, and getData returns it serialized as JSON.
 */
using UnityEngine;

/// <summary>
/// 删除朋友
/// </summary>
public class RequestMsgDeleteFriend : RequestMsgBase
{
    public RequestMsgDeleteFriend()
    {
        m_Type = 0;
        m_ActionId = (int)ConstDefine.Net_ActionID.FRIEND_DEL_2003_GID;
        m_Data = new Data();
    }
    public void setUserId(string id)
    {
        ((Data)m_Data).UserId = id;
    }
    public void setFriendName(string name)
    {
        ((Data)m_Data).FriendName = name;
    }
    public override object getData()
    {
        return JsonUtility.ToJson(m_Data);
    }
    [System.Serializable]
    class Data
    {
        public string UserId;
        public string FriendName;
    }
}
