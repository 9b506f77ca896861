using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the asset bundles from the StreamingAssets folder and keeps each one once it is loaded.
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
    public static AssetBundleManager Instance;

    private Dictionary<AssetBundleNames, AssetBundle> m_Bundles = new Dictionary<AssetBundleNames, AssetBundle>();

    void Awake()
    {
        Instance = this;
    }

    public T LoadAsset<T>(AssetBundleNames bundleName, string assetName) where T : Object
    {
        AssetBundle tBundle;
        if (!m_Bundles.TryGetValue(bundleName, out tBundle) || tBundle == null)
        {
            tBundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/" + bundleName);
            m_Bundles[bundleName] = tBundle;
        }
        return tBundle.LoadAsset<T>(assetName);
    }
}
