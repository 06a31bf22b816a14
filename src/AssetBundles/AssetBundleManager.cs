using System.Threading.Tasks;
using UnityEngine;

namespace AssetBundles
{
    /// <summary>
    /// Loads the game's assets by bundle and name; the bundles are folders of Resources.
    /// </summary>
    public static class AssetBundleManager
    {
        public static Task<T> LoadGameAssetAsync<T>(string bundleName, string assetName) where T : Object
        {
            return Task.FromResult(Resources.Load<T>(bundleName + "/" + assetName));
        }
    }
}
