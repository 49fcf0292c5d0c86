/// <summary>
/// response数据信息的基类：收到的协议号和数据
/// </summary>
public class ResponseMsgBase
{
    /// <summary>
    /// Filled through setActionId and read back through getActionId.
    /// </summary>
    protected int m_ActionId;
    /// <summary>
    /// Has no public getter; subclasses reach it as a protected field.
    /// </summary>
    protected object m_Data;

    public void setActionId(int id)
    {
        m_ActionId = id;
    }

    public int getActionId()
    {
        return m_ActionId;
    }

    public void setData(object data)
    {
        m_Data = data;
    }
}
