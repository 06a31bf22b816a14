using System.Collections.Generic;
using Battle.ColliderMarker;
using UnityEngine;

/// <summary>
/// The battle's registry: every vehicle by player id, this client's own vehicle, and the layer
/// masks shared by the battle code.
/// </summary>
public class BattleController : MonoBehaviour
{
    public static BattleController Instance { get; private set; }

    public static Dictionary<int, VehicleController> allVehicles = new Dictionary<int, VehicleController>();

    public static VehicleController MyVehicle;

    public static int MyPlayerId;

    private void Awake()
    {
        Instance = this;
    }

    public ColliderMarker GetColliderMarker()
    {
        return GetComponent<ColliderMarker>();
    }

    public static int TerrainLayerMask => 1 << LayerMask.NameToLayer("Terrain");

    public static int CommonVehicleMask => 1 << LayerMask.NameToLayer("Vehicle");

    /// <summary>What blocks sight and shots.</summary>
    public static int ObstacleMask => TerrainLayerMask;

    /// <summary>What shells and rays hit: the terrain and the vehicles.</summary>
    public static int HitMask => TerrainLayerMask | CommonVehicleMask;
}
