/// <summary>
/// A consumable item in battle (drone, shield...), instantiated over Photon.
/// </summary>
public class BattleItem : Photon.MonoBehaviour
{
    public virtual void OnPhotonInstantiate(PhotonMessageInfo info)
    {
    }
}

/// <summary>
/// A battle item fired from the vehicle's head.
/// </summary>
public class SuperWeapon : BattleItem
{
}
