/*
 * Builds ready-made analytics events from the current profile and battle state and sends them
 * through DTDHelpTools, which drops them until analytics is ready. Covers level-ups with silver
 * and gold balances, earned or purchased currency, battle start with map, vehicle and level, and
 * FPS statistics with client role and graphics level.
 */
using DevToDev;
using Disconnect;
using UnityEngine;

namespace Scripts.Analytics
{
	public static class DTDShortSender
	{
		public static void LevelUp()
		{
			// Capacity 2 matches the two currency entries; the keys are the enum names.
			var resources = new System.Collections.Generic.Dictionary<string, int>(2)
			{
				{ CurrencyType.Silver.ToString(), ProfileInfo.Silver },
				{ CurrencyType.Gold.ToString(), ProfileInfo.Gold }
			};

			DTDHelpTools.LevelUp(ProfileInfo.Level, resources);
		}

		public static void CurrencyEarned(CurrencyType type, int value)
		{
			// The currency name sent is the CurrencyType enum name, tagged as earned.
			DTDHelpTools.CurrencyAccrual(value, type.ToString(), DevToDev.AccrualType.earned);
		}

		public static void CurrencyPurchased(CurrencyType type, int value)
		{
			// Same as CurrencyEarned but tagged as purchased.
			DTDHelpTools.CurrencyAccrual(value, type.ToString(), DevToDev.AccrualType.purchased);
		}

		/// <summary>
		/// Map is sent as the enum name; vehicle and level come from ProfileInfo at call time.
		/// </summary>
		public static void GoToBattle(GameManager.MapId mapId)
		{
			var dtdParameters = new CustomEventParams();
			dtdParameters.AddParam("Map", mapId.ToString());
			dtdParameters.AddParam("VehicleId", ProfileInfo.currentVehicle);
			dtdParameters.AddParam("PlayerLvl", ProfileInfo.Level);
			DTDHelpTools.SendEvent("GoToBattle", dtdParameters);
		}

		public static void FpsStat(double average, double minimal)
		{
			// Values below 1 are raised to 1, then rounded up to whole numbers; e.g. 0.4 sends 1
			// and 29.2 sends 30.
			if (average < 1)
			{
				average = 1;
			}
			if (minimal < 1)
			{
				minimal = 1;
			}

			var dtdParameters = new CustomEventParams();
			dtdParameters.AddParam("Average", Mathf.CeilToInt((float) average));
			dtdParameters.AddParam("Minimal", Mathf.CeilToInt((float) minimal));
			// Tags the sample by whether this client is the battle master client.
			dtdParameters.AddParam("ClientRole", BattleConnectManager.IsMasterClient ? "Master" : "NoMaster");
			dtdParameters.AddParam("GraphicsLevel", Settings.GraphicsLevel.ToString());
			DTDHelpTools.SendEvent("FpsStat", dtdParameters);
		}

	}
}
