/*
 * Abstract source of a robot's head, right and left weapons.
 */
using UnityEngine;

public abstract class BaseMonoWeaponController : MonoBehaviour
{
    public abstract WeaponWWR GetHeadtWeaponPrefab();
    public abstract WeaponWWR GetRightWeaponPrefab();
    public abstract WeaponWWR GetLeftWeaponPrefab();
}
