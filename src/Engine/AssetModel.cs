/*
 * Plain data holders for asset loading. AssetLoadData tracks one load's path, resulting object,
 * bundle and status. AssetImportData groups per-asset name, path, extension and code entries under
 * a version string with encrypt and compress flags.
 */
using UnityEngine;


namespace Engine
{
    //资源加载数据.
    public class AssetLoadData
    {
        public string m_strAssetPath = string.Empty;

        public Object m_assetObject;

        public AssetBundle m_assetBundle;

        public AssetStatus m_loadedStatus;

        public void Dispose()
        {
            m_strAssetPath = string.Empty;
            m_assetObject = null;
            m_loadedStatus = AssetStatus.NotReady;
        }
    }

    public class AssetImportData
    {
        public string m_assetsVersion = string.Empty;

        public bool m_bEncrypt;

        public bool m_bCompress;

        public AssetBaseData[] m_assetBaseData;
    }

    public class AssetBaseData
	{
		public string m_strAssetName;

		public string m_strAssetPath;

		public string m_assetExtension;

		public string m_strCode = string.Empty;
	}
}
