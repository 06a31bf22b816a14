/*
 * Enum of content kinds: vehicles, decals and patterns, numbered 0 to 2.
 */
namespace BankKits
{
	public enum Content
	{
		Vehicle,
		Decal,
		Pattern
	}
}
