/*
 * Builds the request for GUILD_AGREE_JOIN_GUILD_3005_GID, carrying UserId, GuildId and PlayerId in
 * a private Data payload. The setters write into that payload, and getData returns it as a JSON
 * string whose keys are those three field names.
 */
using UnityEngine;

/// <summary>
/// 同意成为公会成员
/// </summary>
public class RequestMsgAgreeApply : RequestMsgBase
{
    public RequestMsgAgreeApply()
    {
        m_Type = 0;
        m_ActionId = (int)ConstDefine.Net_ActionID.GUILD_AGREE_JOIN_GUILD_3005_GID;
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
    public void setPlayerId(string id)
    {
        ((Data)m_Data).PlayerId = id;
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
        public string PlayerId;
    }
}
