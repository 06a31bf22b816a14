using System.Threading.Tasks;
using UniRx;
using UnityEngine;

namespace AssetBundles
{
    /// <summary>
    /// Loads the game's assets by bundle and name. A bundle is the Resources folder of its name here;
    /// the asset comes a frame later, as a bundle load does.
    /// </summary>
    public static class AssetBundleManager
    {
        public static async Task<T> LoadGameAssetAsync<T>(string assetBundleName, string assetName) where T : Object
        {
            await Observable.NextFrame();
            return Resources.Load<T>(assetBundleName + "/" + assetName);
        }
    }
}
