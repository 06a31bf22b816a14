/*
 * Enum naming the three newbie kits: VIP, gold and vehicle.
 */
namespace BankKits
{
	public enum NewbieKits
	{
		VIPKit,
		GoldKit,
		VehicleKit
	}
}
