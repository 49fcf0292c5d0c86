/*
 * Wraps the GameAnalytics SDK. Init initializes the SDK once and creates the model, and the two
 * event methods pass their arguments straight to GameAnalytics design and business events.
 */
using GameAnalyticsSDK;
using Util;

public class StatisticControl:ControlsBase<StatisticControl>
{
    StatisticModels m_StatisticInfo;

    bool m_IsInit;

    public StatisticControl() { }

    public void Init()
    {
        if (!m_IsInit)
        {
            m_IsInit = true;
            m_StatisticInfo = new StatisticModels();
            InitSdk();
            InitEventListener();
        }
    }

    public void InitEventListener()
    {

    }

    public void RemoveEventListener()
    {

    }

    void InitSdk()
    {        
        GameAnalytics.Initialize();
    }

    /// <summary>
    /// UserBaseInfoControl calls this with names like AddCoin or ReduceCoin and a signed amount.
    /// </summary>
    public void CustomEvent(string eventName, float eventValue)
    {
        GameAnalytics.NewDesignEvent(eventName, eventValue);
    }

    public void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
    {
        GameAnalytics.NewBusinessEvent(currency, amount, itemType, itemId, cartType);
    }
}
