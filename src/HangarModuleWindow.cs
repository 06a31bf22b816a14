/*
 * Keeps the hangar's module panel in step with the module shown in the shop. Subscribes to the
 * timer, upgrade, selection and receipt events, and each of them ends in UpdateElements.
 * UpdateElements reads the installed upgrades for that module to choose which of the buy, deliver,
 * free-delivery and installed buttons are visible. It also fills in the prices, the delivery
 * progress, the level label, the localized title and description, and the picture.
 */
using System;
using UnityEngine;

public class HangarModuleWindow : MonoBehaviour
{
	[SerializeField] private tk2dSprite sprPicture;

	[SerializeField] private tk2dTextMesh lblTitle;
	[SerializeField] private tk2dTextMesh lblDescription;
	[SerializeField] private tk2dTextMesh lblLevel;
	[SerializeField] private tk2dTextMesh btnDeliveryTimeRemaining;

	[SerializeField] private GameObject btnBuy;
	[SerializeField] private GameObject btnDeliver;
	[SerializeField] private GameObject btnDeliverFree;
	[SerializeField] private GameObject btnInstalled;
	[SerializeField] private PriceRenderer btnBuyPriceRenderer;
	[SerializeField] private PriceRenderer btnDeliverPriceRenderer;
	[SerializeField] private ProgressBar deliverProgressBar;

	/// <summary>
	/// Turned off while the free-delivery button is visible and back on otherwise, together with
	/// the description label.
	/// </summary>
	[SerializeField] private GameObject[] objectsToHideWhenBtnDeliveryForAdsViewingShown;

	#region Subsribe to events
	/// <summary>
	/// Subscribes in Awake and unsubscribes in OnDestroy, so the window keeps getting events while
	/// it is disabled; UpdateElements then returns early because the object is inactive, and
	/// OnEnable catches up.
	/// </summary>
	private void Awake()
	{
		Dispatcher.Subscribe(EventId.TimerTick, OnTimerTick);
		Dispatcher.Subscribe(EventId.VehiclesUpgradesReceived, OnVehiclesUpgradesReceived);
		Dispatcher.Subscribe(EventId.ModuleSelected, OnModuleSelected);
		Dispatcher.Subscribe(EventId.ModuleReceived, OnModuleReceived);
		Instance = this;
	}

	private void OnDestroy()
    {
        Dispatcher.Unsubscribe(EventId.TimerTick, OnTimerTick);
        Dispatcher.Unsubscribe(EventId.VehiclesUpgradesReceived, OnVehiclesUpgradesReceived);
        Dispatcher.Unsubscribe(EventId.ModuleSelected, OnModuleSelected);
        Dispatcher.Unsubscribe(EventId.ModuleReceived, OnModuleReceived);
		Instance = null;
    }
	#endregion

	#region MONO
	void OnEnable()
	{
		UpdateElements();
	}
	#endregion

	/// <summary>
	/// Redraws on every tick only while a delivery is awaited for the module in view, so the
	/// countdown and progress bar stay current. Ticks for other modules, or before the hangar is
	/// initialized, are ignored.
	/// </summary>
	private void OnTimerTick(EventId id, EventInfo info)
	{
		if (HangarController.Instance && HangarController.Instance.IsInitialized && 
			!object.ReferenceEquals(ProfileInfo.InstalledVehicleUpgrades, null) &&
			ModuleShop.Instance != null &&
			ProfileInfo.InstalledVehicleUpgrades.awaitedModule == ModuleShop.Instance.ModuleInViewType)
		{
			UpdateElements();
		}
	}

	private void OnVehiclesUpgradesReceived(EventId id, EventInfo info)
	{
		UpdateElements();
	}

	private void OnModuleSelected(EventId id, EventInfo info)
	{
		UpdateElements();
	}

	private void OnModuleReceived(EventId id, EventInfo info)
	{
		UpdateElements();
	}

	private void UpdateElements()
	{
		var moduleShop = ModuleShop.Instance;
		// Needs a shop with a selected item and an active window; otherwise nothing is touched.
		if (!moduleShop || moduleShop.SelectedItemData == null || !gameObject.activeInHierarchy)
			return;
		
		VehicleUpgrades vehicleUpgrades = ProfileInfo.InstalledVehicleUpgrades;
		ModuleType module = moduleShop.ModuleInViewType;
		bool isModuleAwaited = ProfileInfo.InstalledVehicleUpgrades.IsWaitingForNeededModule(module);
		bool isModuleUpgradedMaximally = vehicleUpgrades.IsModuleUpgradedMaximally(module);
		
		bool btnDeliverForAdsIsActive = ProfileInfo.IsNeededToShowBtnModuleDeliveryForAdsViewing &&
			ProfileInfo.InstalledVehicleUpgrades.awaitedModule == module;

		btnDeliver.SetActive(isModuleAwaited);
		// Buy and deliver are exclusive: buy shows only when nothing is awaited and the module can
		// still be upgraded.
		btnBuy.SetActive(!isModuleAwaited && !vehicleUpgrades.IsModuleUpgradedMaximally(module));
		btnInstalled.SetActive(isModuleUpgradedMaximally);
		btnDeliverFree.SetActive(btnDeliverForAdsIsActive);

		if (lblDescription)
		{
			lblDescription.gameObject.SetActive(!btnDeliverForAdsIsActive);
		}
		MiscTools.SetObjectsActivity(objectsToHideWhenBtnDeliveryForAdsViewingShown, !btnDeliverForAdsIsActive);

		if (isModuleAwaited)
		{
			btnDeliverPriceRenderer.Price = vehicleUpgrades.GetQuickDeliveryPrice();
			btnDeliveryTimeRemaining.text = vehicleUpgrades.GetRemainingTimeString();
			
			float deliverProgress = vehicleUpgrades.AwaitedModuleDeliveryProgress;
			deliverProgressBar.Percentage = deliverProgress;
			// An awaited module whose delivery progress is still about zero has its deliver button
			// hidden again.
			if (HelpTools.Approximately(deliverProgress, 0f))
			{
				btnDeliver.SetActive(false);
			}
		}
		else if (btnBuy.activeSelf)
		{
			btnBuyPriceRenderer.Price = ModuleShop.Instance.ModuleInViewData.GetPriceForNextUpgrade();
		}

		int currentLevel = vehicleUpgrades.ModuleLevels[module];
		// Every five levels share one index, with integer division: level 1 to 5 gives 1, level 6
		// gives 2, level 11 gives 3.
		int moduleIndex = 1 + (vehicleUpgrades.ModuleLevels[module] - 1) / 5;
		// Shows the level that would be bought next, e.g. current 3 shows "4", except at the
		// maximum where the current level is shown.
		LevelLabelAgent.Parameter = isModuleUpgradedMaximally ? currentLevel.ToString() : (currentLevel + 1).ToString();
		
		string moduleName = string.Format("Module_{0}{1}", module, moduleIndex);

		bool isArmada = GameData.IsGame(Game.Armada);
		// Only the first-index tracks module in Armada gets the interface short name appended to
		// its localization keys.
		bool isTrackModule = moduleName == "Module_Tracks1";
		bool needToShowArmada = isArmada && isTrackModule;
		
		string shortName = needToShowArmada ? GameData.InterfaceShortName : string.Empty;
		string keyTitle = string.Format("{0}_Name{1}", moduleName, shortName);
		string keyDesc = string.Format("{0}_Description{1}", moduleName, shortName);

		if (lblTitle)
		{
			lblTitle.text = Localizer.GetText(keyTitle);
		}

		// The description is filled only when it is visible, that is, when the free-delivery
		// button is not.
		if (lblDescription && lblDescription.gameObject.activeSelf)
		{
			lblDescription.text = Localizer.GetText(keyDesc);
		}

		if (GameData.IsGame(Game.IronTanks))
		{
			// Removing the index's digits strips the index added by the format above. The index is
			// then appended again, so Iron Tanks sprites are named per index. Other games use the
			// name without an index.
			sprPicture.SetSprite(moduleName.Substring(0, moduleName.Length - moduleIndex.ToString().Length) + moduleIndex);
		}
		else if (GameData.IsGame(Game.Armada | Game.WarfareRobots))
		{
			sprPicture.SetSprite(moduleName.Substring(0, moduleName.Length - moduleIndex.ToString().Length));
		}
	}

	/// <summary>
	/// Buttons are matched by their GameObject name, so renaming a button in the scene silently
	/// stops its click.
	/// </summary>
	private void OnClick(tk2dUIItem btn)
	{
		if (!ModuleShop.Instance)
			return;
		
		switch (btn.name)
		{
			case "btnBuy":
				ModuleShop.Instance?.BuySelectedModule();
				break;
			case "btnDeliver":
				ModuleShop.Instance?.DeliverModule();
				break;
			case "btnDeliverFree":
				RewardedVideoController.Instance?.BtnDeliveryOnClick();
				break;
		}
	}

	public GameObject BtnBuy
	{
		get { return btnBuy; }
	}
	
	/// <summary>
	/// Fetched on each access, so the level label must carry a LabelLocalizationAgent.
	/// </summary>
	private LabelLocalizationAgent LevelLabelAgent
	{
		get 
		{ 
			return lblLevel.GetComponent<LabelLocalizationAgent>(); 
		}
	}

	public static HangarModuleWindow Instance { get; private set; }
}
