/*
 * Builds the request for GUILD_GUILD_PRESENT_3009_GID. Its Data payload holds UserId and GuildId,
 * filled by the two setters, and getData returns that payload serialized as JSON.
 */
using UnityEngine;

/// <summary>
/// 公会赠送请求
/// </summary>
public class RequestMsgGuildPresent : RequestMsgBase
{
    public RequestMsgGuildPresent()
    {
        m_Type = 0;
        m_ActionId = (int)ConstDefine.Net_ActionID.GUILD_GUILD_PRESENT_3009_GID;
        m_Data = new Data();
    }
    public void setUserId(string id)
    {
        ((Data)m_Data).UserId = id;
    }
    public void setGuildId(string id)
    {
        ((Data)m_Data).GuildId = id;
    }
    public override object getData()
    {
        return JsonUtility.ToJson(m_Data);
    }
    [System.Serializable]
    class Data
    {
        public string UserId;
        public string GuildId;
    }
}
