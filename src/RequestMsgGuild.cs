/*
 * Builds the GUILD_GUILD_MAIN_3001_GID request. Its only payload field is UserId, and getData
 * returns the payload serialized as JSON.
 */
using UnityEngine;

/// <summary>
/// 公会主界面请求
/// </summary>
public class RequestMsgGuild : RequestMsgBase
{
    public RequestMsgGuild()
    {
        m_Type = 0;
        m_ActionId = (int)ConstDefine.Net_ActionID.GUILD_GUILD_MAIN_3001_GID;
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
