/*
 * Builds the GUILD_CREATE_GUILD_3003_GID request with a Data payload of user id, guild name,
 * badge, level limit and join type. getData serializes that payload to JSON.
 */
using UnityEngine;

/// <summary>
/// 创建公会
/// </summary>
public class RequestMsgCreateGuild : RequestMsgBase
{
    public RequestMsgCreateGuild()
    {
        m_Type = 0;
        m_ActionId = (int)ConstDefine.Net_ActionID.GUILD_CREATE_GUILD_3003_GID;
        m_Data = new Data();
    }
    public void setUserId(string id)
    {
        ((Data)m_Data).UserId = id;
    }
    /// <summary>
    /// Stores its argument in GuildName; the payload has no GuildId field.
    /// </summary>
    public void setGuildId(string name)
    {
        ((Data)m_Data).GuildName = name;
    }
    public void setGuildBadge(string badge)
    {
        ((Data)m_Data).GuildBadge = badge;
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
        public string GuildName;
        public string GuildBadge;
        /// <summary>
        /// LvLimit and JoinType are ints, so if they are never set they are still sent, as 0.
        /// </summary>
        public int LvLimit;
        public int JoinType;
    }
}
