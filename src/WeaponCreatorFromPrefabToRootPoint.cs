/*
 * Weapon controller that instantiates each weapon prefab under its configured root transform on
 * request, so every getter call creates a new instance. ContainerWeaponAndRootPont pairs each
 * prefab with that parent.
 */
using UnityEngine;

[System.Serializable]
public class ContainerWeaponAndRootPont
{
    public WeaponWWR Weapon;
    public Transform RootForCreate;
}

public class WeaponCreatorFromPrefabToRootPoint : BaseMonoWeaponController
{
    [SerializeField]
    private ContainerWeaponAndRootPont _headWeapon;
    [SerializeField]
    private ContainerWeaponAndRootPont _rightWeapon;
    [SerializeField]
    private ContainerWeaponAndRootPont _leftWeapon;
    public override WeaponWWR GetHeadtWeaponPrefab()
    {
        return CreateWeaponFromContainer(_headWeapon);
    }
    public override WeaponWWR GetRightWeaponPrefab()
    {
        return CreateWeaponFromContainer(_rightWeapon);
    }
    public override WeaponWWR GetLeftWeaponPrefab()
    {
        return CreateWeaponFromContainer(_leftWeapon);
    }

    private WeaponWWR CreateWeaponFromContainer(ContainerWeaponAndRootPont containerWithWeapon)
    {
        // Passing the parent makes the prefab's stored position and rotation local to
        // RootForCreate.
        return Instantiate(containerWithWeapon.Weapon, containerWithWeapon.RootForCreate);
    }
}
