/// <summary>
/// 加速器模型
/// </summary>
public class QuickenControl : ControlsBase<QuickenControl>
{
    private QuickenModel m_QuickenInfo;

    private bool m_IsInit;

    public QuickenControl()
    { }

    /// <summary>
    /// Creates the model on the first call only. The getters and setters below read and write its
    /// fields, so they need Init to have run.
    /// </summary>
    public void Init()
    {
        if (!m_IsInit)
        {
            m_IsInit = true;
            m_QuickenInfo = new QuickenModel();
            InitEventListener();
        }
    }

    public void InitEventListener()
    {

    }

    public void RemoveEventListener()
    {

    }

    private void onGetBackpackInfo(object data)
    {

    }

    /// <summary>
    /// 获取现在正在进行的任务Id
    /// </summary>
    public int getQuestId()
    {
        return m_QuickenInfo.QuestId;
    }

    public void setQuestId(int id)
    {
        m_QuickenInfo.QuestId = id;
    }

    /// <summary>
    /// 获取现在正在进行的建造Id
    /// </summary>
    public int getCraftId()
    {
        return m_QuickenInfo.CraftId;
    }

    public void setCraftId(int id)
    {
        m_QuickenInfo.CraftId = id;
    }

    /// <summary>
    /// 建造任务还是简单任务
    /// </summary>
    public int getQuickenType()
    {
        return m_QuickenInfo.QuickenType;
    }

    public void setQuickenType(int id)
    {
        m_QuickenInfo.QuickenType = id;
    }
}
