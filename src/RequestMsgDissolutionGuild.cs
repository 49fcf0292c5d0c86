/*
 * Builds the GUILD_DISSOLUTION_GUILD_3013_GID request. Its Data payload holds user id, guild id,
 * president id and president name, and getData returns that payload serialized as JSON.
 */
using UnityEngine;

/// <summary>
/// 解散公会
/// </summary>
public class RequestMsgDissolutionGuild : RequestMsgBase
{
    public RequestMsgDissolutionGuild()
    {
        m_Type = 0;
        m_ActionId = (int)ConstDefine.Net_ActionID.GUILD_DISSOLUTION_GUILD_3013_GID;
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
    public void setPresidentId(string id)
    {
        ((Data)m_Data).PresidentId = id;
    }
    public void setPresidentName(string name)
    {
        ((Data)m_Data).presidentName = name;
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
        public string PresidentId;
        /// <summary>
        /// This field name starts in lower case, so its JSON key is presidentName, while the other
        /// keys start with a capital letter.
        /// </summary>
        public string presidentName;
    }
}
