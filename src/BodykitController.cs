using UnityEngine;

/// <summary>
/// A vehicle's bodykit: the camouflage and the decal painted on it.
/// </summary>
public class BodykitController : MonoBehaviour
{
    public int CamouflageId { get; private set; }

    public int DecalId { get; private set; }

    public void DrawCamouflage(int camouflageId)
    {
        CamouflageId = camouflageId;
    }

    public void DrawDecal(int decalId)
    {
        DecalId = decalId;
    }
}
