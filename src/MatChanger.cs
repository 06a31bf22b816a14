/*
 * Pressing G flips the "Always" shader pass on every material of every MeshRenderer found in the
 * scene. The pass state is logged before and after each flip.
 */
using UnityEngine;
using UnityEngine.Assertions.Must;

public class MatChanger : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            ToggleAlwaysShaderPass();   
        }                
    }

    private void ToggleAlwaysShaderPass()
    {
        var meshRenderers = FindObjectsOfType<MeshRenderer>();
        foreach (var renderer in meshRenderers)
        {
            // Reading materials returns this renderer's own material instances, so the shared
            // material assets are left unchanged.
            foreach (var material in renderer.materials)
            {
                Debug.LogError($"material with name {renderer.name} =  {material.GetShaderPassEnabled("Always")}");
                // Each material is flipped from its own current state, so materials that start out
                // different stay different.
                material.SetShaderPassEnabled("Always", !material.GetShaderPassEnabled("Always"));
                Debug.LogError($"material with name {renderer.name} =  {material.GetShaderPassEnabled("Always")}");
            }
        }
    }
}
