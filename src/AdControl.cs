using System;
using Polymer;

/// <summary>
/// 广告管理：激励广告是否加载、展示及其回调
/// </summary>
public class AdControl : ControlsBase<AdControl>
{
    private AdModels m_AdInfo;

    private bool m_IsInit;

    public void Init()
    {
        if (!m_IsInit)
        {
            m_IsInit = true;
            m_AdInfo = new AdModels();
            m_AdInfo.IsLoad = PolyBaseApi.isRewardReady();
        }
    }

    public bool getAdIsLoad()
    {
        m_AdInfo.IsLoad = PolyBaseApi.isRewardReady();
        return m_AdInfo.IsLoad;
    }

    /// <summary>
    /// Shows a rewarded ad for a speed-up of the given quicken type (1 quest, 2 craft); done runs
    /// when the ad completes, failed when it does not.
    /// </summary>
    public void ShowAd(int type, Action done, Action failed)
    {
        m_AdInfo.IsShow = true;
        PolyBaseApi.showReward(type == 1 ? "quest" : "create", () =>
        {
            m_AdInfo.IsShow = false;
            done();
        }, () =>
        {
            m_AdInfo.IsShow = false;
            failed();
        });
    }
}
