/*
 * Starts asset loading from the AssetsTotal.txt list. m_bLoadRes is set once LoadRes has run, and
 * m_bComplete is set once the loader calls back LoadCsvOver.
 */
using Engine;
/// <summary>
/// 加载资源
/// </summary>
public class LoadResManager : Util.Singleton<LoadResManager> {
    public bool m_bLoadRes = false;
    public bool m_bComplete = false;
	
    protected override void Init(){
	
    }

    public void LoadRes()
    {
        AssetLoadManager.Instance.InitAssetBundlePath();
        AssetLoadManager.Instance.LoadAssetData(new AssetLoadManager.CsvLoadOverCall(LoadCsvOver), "AssetsTotal.txt");

        if (!m_bLoadRes)
        {
            m_bLoadRes = true;
        }  
    }

    void LoadCsvOver()
    {
        m_bComplete = true;
    }
}
