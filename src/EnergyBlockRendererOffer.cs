using UnityEngine;
 
/// <summary>
/// ExecuteInEditMode makes Update run in the editor, so ticking MarkForActive in the Inspector acts
/// as a one-shot button.
/// </summary>
[ExecuteInEditMode]
public class EnergyBlockRendererOffer : MonoBehaviour
{
    /*
        HOWTO: When you work with objects as a prefab - you should drag a prefab to the scene
        such method need to avoid prefab-values overrides.
        In Scene tab you need to select object with non-needed renderers
        In Inspector tab - assign it to the "TransfromsForClean" properties array
        press "MarkForActive" checkbox to true
        Observe console output
        All there ^ !
    */
    public Transform[] TransfromsForClean;
    public bool NeedRendererEnableState;
    public bool MarkForActive = false;
 
    void Update()
    {
        if (MarkForActive)
        {
            // The flag is cleared before the work, so the cleanup runs once per tick instead of on
            // every editor update.
            MarkForActive = false;
 
            foreach (Transform SearchRoot in TransfromsForClean)
            {
                Transform RendererBindingParent = SearchRoot.FindInHierarchy("EnergyBlockPoints_WithShadows");
                Transform SpineRenderers = SearchRoot.FindInHierarchy("EnergyBlockPoints_WithShadows_Spine");
                Transform BodyRenderers = SearchRoot.FindInHierarchy("EnergyBlockPoints_WithShadows_Body");
 
                DestroyAllRenderers(RendererBindingParent, NeedRendererEnableState);
                DestroyAllRenderers(SpineRenderers, NeedRendererEnableState);
                DestroyAllRenderers(BodyRenderers, NeedRendererEnableState);
            }
        
            Debug.LogError("EnergyBlockRendererOffer task completed");
        }
    }
 
    /// <summary>
    /// This destroys components and objects rather than toggling them. A root that was not found
    /// comes in as null and is skipped.
    /// </summary>
    private void DestroyAllRenderers(Transform rootForSearching, bool needEnableState)
    {
        
        if (rootForSearching != null)
        {
            
            var colliders = rootForSearching.GetComponentsInChildren<Collider>();
            foreach (Collider col in colliders)
            {
                // In edit mode the deferred Destroy is not allowed, so DestroyImmediate is used
                // throughout.
                DestroyImmediate(col);
            }
        }

        if (rootForSearching != null)
        {
            var renderers = rootForSearching.GetComponentsInChildren<MeshRenderer>();
            foreach (Renderer render in renderers)
            {
                DestroyImmediate(render);
            }

        }
 
        if (rootForSearching != null)
        {
            // Any descendant whose name contains "EnergyBlock_" is removed together with its whole
            // subtree.
            var childs = rootForSearching.FindChildsInHierarchyByPartOfName("EnergyBlock_");
 
            foreach (Transform part in childs)
            {
                DestroyImmediate(part.gameObject);
            }
        }
    }
 
}
