using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A consumable item in battle (drone, shield...), instantiated over Photon with its owner's player
/// id and its consumable's info as the instantiation data.
/// </summary>
public class BattleItem : Photon.MonoBehaviour
{
    protected VehicleController owner;
    protected ConsumableInfo consumableInfo;

    public virtual void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        owner = BattleController.allVehicles[(int)photonView.instantiationData[0]];
        consumableInfo = (ConsumableInfo)photonView.instantiationData[1];
    }
}

/// <summary>
/// A battle item fired from the vehicle's head.
/// </summary>
public class SuperWeapon : BattleItem
{
}

/// <summary>
/// What a consumable does: its range (a drone's shots per second), power (total damage), radius,
/// duration in seconds and super-weapon type.
/// </summary>
[Serializable]
public class ConsumableInfo
{
    public int range = 1;
    public ObscuredFloat powerValue;
    public ObscuredFloat radius;
    public float duration;
    public SuperWeaponType SuperWeaponType;
}

/// <summary>
/// A vehicle's consumable slot: what it holds and whether it can be used now (its reload is over).
/// </summary>
public class BattleConsumable
{
    public ConsumableInfo consumableInfo;
    public bool ReadyForUse = true;
}
