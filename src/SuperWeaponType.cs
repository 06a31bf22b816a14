/// <summary>
/// Enum of super weapon types, holding both None and Empty members.
/// </summary>
public enum SuperWeaponType
{
	None,
	MachineGun,
	AGS,
	ATGW,
	Drone,
	Empty,
}
