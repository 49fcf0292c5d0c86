/// <summary>
/// Holds QuestId, CraftId and QuickenType as plain settable integers, each starting at 0, with no
/// checks on the values stored.
/// </summary>
public class QuickenModel : ModelsBase
{
    private int m_QuestId;
    private int m_CraftId;
    private int m_QuickenType;

    #region Getter and Setter
    public int QuestId 
    {
        get { return m_QuestId; }
        set { m_QuestId = value; }
    }
    public int CraftId 
    {
        get { return m_CraftId; }
        set { m_CraftId = value; }
    }
    public int QuickenType 
    {
        get { return m_QuickenType; }
        set { m_QuickenType = value; }
    }
    #endregion
}
