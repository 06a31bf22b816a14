/// <summary>
/// Enum of material quality levels: mobile default, mobile max and PC max.
/// </summary>
public enum MaterialQualityLevel
{
	mobile_default,
	mobile_max,
	pc_max
}
