/*
 * Builds the GUILD_GUILD_SETTING_3007_GID request. Its Data payload holds user id, guild id, level
 * limit and join type, and getData returns that payload serialized as JSON.
 */
using UnityEngine;

/// <summary>
/// 公会设定
/// </summary>
public class RequestMsgGuildSetting : RequestMsgBase
{
    public RequestMsgGuildSetting()
    {
        m_Type = 0;
        m_ActionId = (int)ConstDefine.Net_ActionID.GUILD_GUILD_SETTING_3007_GID;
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
    public void setLvLimit(int lv)
    {
        ((Data)m_Data).LvLimit = lv;
    }
    public void setJoinType(int type)
    {
        ((Data)m_Data).JoinType = type;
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
        /// <summary>
        /// These two ints are sent as 0 if their setters are never called, so an update request
        /// always carries a value for both.
        /// </summary>
        public int LvLimit;
        public int JoinType;
    }
}
