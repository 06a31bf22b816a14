/// <summary>
/// Enum of ordinary weapon types, with None as the zero value.
/// </summary>
public enum UsualWeaponTypes
{
	None,
	Machinegun,
	GrenadeLauncher,
	RocketLauncher,
	GaussGun
}
