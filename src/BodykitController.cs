using System.Threading.Tasks;
using AssetBundles;
using Bodykits;
using UnityEngine;

/// <summary>
/// A vehicle model's bodykit: the camouflage and decal on the body's materials, the points where
/// the energy blocks stand, and the objects of the model that load apart from it (from the
/// "specialobjects" bundle). There is no art: a camouflage or decal is a blank texture of its name.
/// </summary>
public class BodykitController : MonoBehaviour
{
    public const string CAMOUFLAGE_TEXTURE = "_CamouflageTex";
    public const string DECAL_TEXTURE = "_DecalTex";

    #region Inspector

    public Transform PointForCenterBlock;
    public Transform PointForRightBlock;
    public Transform PointForLeftBlock;
    public Transform PointForSoloBlock;
    public Transform PointForRightBlockDual;
    public Transform PointForLeftBlockDual;

    public BlocksKitContainer BlocksKitContainer;

    [SerializeField]
    private string[] specialObjects = new string[0];

    #endregion

    public int VehicleId { get; set; }

    /// <summary>
    /// Takes the model's own materials back, without camouflage, decal or quality changes.
    /// </summary>
    public void RefreshDefaultMaterials()
    {
        foreach (var renderer in GetComponentsInChildren<Renderer>(true))
        {
            renderer.sharedMaterials = renderer.sharedMaterials;
        }
    }

    public async Task SpecialObjectsLoading()
    {
        foreach (string specialObject in specialObjects)
        {
            var prefab = await AssetBundleManager.LoadGameAssetAsync<GameObject>("specialobjects", specialObject);
            if (this == null)
            {
                return;
            }
            if (prefab != null)
            {
                Instantiate(prefab, transform, false);
            }
        }
    }

    /// <summary>
    /// 0 takes the camouflage off.
    /// </summary>
    public void DrawCamouflage(int camouflageId)
    {
        Paint(CAMOUFLAGE_TEXTURE, camouflageId > 0 ? "camouflage_" + camouflageId : null);
    }

    /// <summary>
    /// 0 takes the decal off.
    /// </summary>
    public void DrawDecal(int decalId)
    {
        Paint(DECAL_TEXTURE, decalId > 0 ? "decal_" + decalId : null);
    }

    /// <summary>
    /// Sets the texture on the first material of each renderer of the model.
    /// </summary>
    private void Paint(string textureName, string artName)
    {
        foreach (var renderer in GetComponentsInChildren<Renderer>(true))
        {
            renderer.material?.SetTexture(textureName, artName == null ? null : new Texture2D(1, 1) { name = artName });
        }
    }
}
