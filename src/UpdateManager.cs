/*
 * CheckRes starts asset loading through LoadResManager, then initialises ConfigDataManager.
 */
using UnityEngine;
using Engine;

public class UpdateManager : Util.Singleton<UpdateManager>
{
    protected override void Init()
    {

    }

    public void CheckRes()
    {
        Util.Singleton<LoadResManager>.Instance.LoadRes();
        ConfigDataManager.Instance.Init();
    }
}
