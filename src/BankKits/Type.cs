/*
 * Enum of kit types whose only member is Newbie; its name can clash with System.Type where System
 * is imported.
 */
namespace BankKits
{
	public enum Type
	{
		Newbie
	}
}
