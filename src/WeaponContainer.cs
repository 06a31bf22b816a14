/*
 * Weapon controller that hands back the three serialized weapon references unchanged, so repeated
 * calls return the same objects, not new copies.
 */
using UnityEngine;

public class WeaponContainer : BaseMonoWeaponController
{
    [SerializeField]
    private WeaponWWR _headWeapon;
    [SerializeField]
    private WeaponWWR _rightWeapon;
    [SerializeField]
    private WeaponWWR _leftWeapon;
    public override WeaponWWR GetHeadtWeaponPrefab()
    {
        return _headWeapon;
    }
    public override WeaponWWR GetRightWeaponPrefab()
    {
        return _rightWeapon;
    }
    public override WeaponWWR GetLeftWeaponPrefab()
    {
        return _leftWeapon;
    }
}
