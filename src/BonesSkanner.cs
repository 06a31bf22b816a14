/*
 * Editor context-menu tool that retargets the SkinnedMeshRenderer's bones onto another skeleton by
 * matching bone names, then copies a material onto it. OnValidate defaults the renderer to the one
 * on this object and the root to a transform named "Body". InfoBones saves the current bones so
 * that ApplyBones can put them back later.
 */
using System.Linq;
using UnityEngine;

public class BonesSkanner : MonoBehaviour
{
    [SerializeField]
    private Transform _newRoot;
    [SerializeField]
    private SkinnedMeshRenderer _SMR;
    [SerializeField]
    private Transform[] _bones;

    [ContextMenu("InfoBones")]
    private void InfoBones()
    {
        _bones = _SMR.bones;
        foreach (var bone in _SMR.bones)
        {
            Debug.Log(bone.name);
        }
    }

    [ContextMenu("CalculateBonesFirNewRootByName")]
    private void CalculateBonesFirNewRootByName()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        transform.localScale = Vector3.one;

        // newBones keeps the original index order, because the mesh's bone weights refer to bones
        // by their index.
        var newBones = new Transform[_SMR.bones.Length];
        for (int i = 0; i < _SMR.bones.Length; i++)
        {
            // Each bone is looked up by name under the new root's parent, not under the root
            // itself.
            newBones[i] = TransformExtensions.FindInHierarchy(_newRoot.parent, _SMR.bones[i].name);
        }

        _SMR.rootBone = _newRoot;
        _SMR.bones = newBones;
        SyncMaterial();
    }

    [ContextMenu("DeletaAllMeshRenderersInRoot")]
    private void DeletaAllMeshRenderersInRoot()
    {
        var meshRenderers = _newRoot.GetComponentsInChildren<MeshRenderer>();
        // Whole game objects that hold a MeshRenderer are destroyed, not just the renderers, going
        // back to front.
        for (int i = meshRenderers.Length - 1; i >= 0; i--)
        {
            var meshRenderer = meshRenderers[i];
            DestroyImmediate(meshRenderer.gameObject);
        }
    }

    private void SyncMaterial()
    {
        var meshRenderer = _newRoot.GetComponentInChildren<MeshRenderer>();
        // Skips renderers on objects that carry a BonesSkanner, such as this one, so the renderer
        // being rebuilt is not its own material source.
        var skinnedMeshRenderer = _newRoot.parent.GetComponentsInChildren<SkinnedMeshRenderer>()
            .FirstOrDefault(skinnedMeshRen => !skinnedMeshRen.GetComponent<BonesSkanner>());

        // A MeshRenderer under the new root wins over a skinned one; if neither is found, the
        // material is left unchanged.
        if (meshRenderer != null)
        {
            _SMR.material = meshRenderer.sharedMaterial;
        }
        else if (skinnedMeshRenderer != null)
        {
            _SMR.material = skinnedMeshRenderer.sharedMaterial;
        }
        else
        {
            Debug.LogError("[ERROR] meshRenderer and skinnedMeshRenderer NOT found");
        }
    }

    private void OnValidate()
    {
        _SMR = _SMR != null ? _SMR : GetComponent<SkinnedMeshRenderer>();
        _newRoot = _newRoot != null ? _newRoot : TransformExtensions.FindInHierarchy(transform.parent, "Body");
    }

    [ContextMenu("ApplyBones")]
    private void ApplyBones()
    {
        _SMR.bones = _bones;
    }
}
