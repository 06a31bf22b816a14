/*
 * A context-menu command moves the object onto the first TerrainLayer hit up to 1000 units below
 * it, and leaves it in place if nothing is hit.
 */
using UnityEngine;

public class ToCollider : MonoBehaviour
{
    public LayerMask TerrainLayer;

    [ContextMenu("ToTerrain")]
    public void MoveToColliderDown()
    {
        if (Physics.Raycast(transform.position, -transform.up, out RaycastHit hit, 1000, TerrainLayer))
        {
            transform.position = hit.point;
        }
    }
}
