/*
 * Builds the GUILD_HELP_QUICKEN_3012_GID request. Its Data payload holds user, guild, quest and
 * player ids, all as strings, and getData returns that payload serialized as JSON.
 */
using UnityEngine;

/// <summary>
/// 帮助时间加速
/// </summary>
public class RequestMsgHelpQuicken : RequestMsgBase
{
    public RequestMsgHelpQuicken()
    {
        m_Type = 0;
        m_ActionId = (int)ConstDefine.Net_ActionID.GUILD_HELP_QUICKEN_3012_GID;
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
    public void setQuestId(string id)
    {
        ((Data)m_Data).QuestId = id;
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
        /// <summary>
        /// QuestId is a string here, while QuickenModel keeps its quest id as an int, so an int id
        /// has to be turned into text before it is passed in.
        /// </summary>
        public string QuestId;
        public string PlayerId;
    }
}
