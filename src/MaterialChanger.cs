/*
 * Every frame, sets the colour of the first material on this object's MeshRenderer to black.
 */
using UnityEngine;

public class MaterialChanger : MonoBehaviour
{
    void Update()
    {
        MeshRenderer render = GetComponent<MeshRenderer>();
        Material[] materials = render.materials;
        materials[0].color = Color.black;
    }
}
