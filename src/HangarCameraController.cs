using UnityEngine;

/// <summary>
/// The hangar's camera; the hangar's vehicle is centred under it.
/// </summary>
public class HangarCameraController : MonoBehaviour
{
    public static HangarCameraController Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
