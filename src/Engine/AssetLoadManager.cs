using System.Collections.Generic;
using UnityEngine;

namespace Engine
{
    /// <summary>
    /// 资源加载管理。The asset list is a text file: a first line "version,encrypt,compress" (0 or 1
    /// for the flags), then one asset a line as "name,path,extension,code".
    /// </summary>
    public class AssetLoadManager : Util.Singleton<AssetLoadManager>
    {
        public delegate void CsvLoadOverCall();

        private string m_strAssetBundlePath;
        private AssetImportData m_assetImportData;

        /// <summary>
        /// The folder under Resources that holds the asset list; the list sits at its root.
        /// </summary>
        public void InitAssetBundlePath()
        {
            m_strAssetBundlePath = string.Empty;
        }

        public void LoadAssetData(CsvLoadOverCall callback, string fileName)
        {
            string path = m_strAssetBundlePath + System.IO.Path.GetFileNameWithoutExtension(fileName);
            TextAsset txt = ResourcesLoad.Load<TextAsset>(path);
            string[] lines = txt.text.Replace("\r", "").Split('\n');
            string[] head = lines[0].Split(',');
            AssetImportData data = new AssetImportData();
            data.m_assetsVersion = head[0];
            data.m_bEncrypt = head[1] == "1";
            data.m_bCompress = head[2] == "1";
            List<AssetBaseData> assets = new List<AssetBaseData>();
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Length == 0)
                    continue;
                string[] cols = lines[i].Split(',');
                AssetBaseData asset = new AssetBaseData();
                asset.m_strAssetName = cols[0];
                asset.m_strAssetPath = cols[1];
                asset.m_assetExtension = cols[2];
                asset.m_strCode = cols.Length > 3 ? cols[3] : string.Empty;
                assets.Add(asset);
            }
            data.m_assetBaseData = assets.ToArray();
            m_assetImportData = data;

            if (callback != null)
            {
                callback();
            }
        }
    }
}
