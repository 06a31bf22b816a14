/*
 * Shows the installed vehicle's level and upgrade arrow for the one module type set in the
 * inspector. Data is not stored: each read looks it up in GameData.moduleInfos, so it is null
 * until that table holds the type. UpdateElements runs when the dispatcher reports received
 * upgrades, an installed vehicle or a received module, and when the app resumes from pause.
 * Subscriptions are made in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class ModuleShopItemCell : ShopItemCell
{
    private const string BUTTON_NAME_PREFIX = "btnModule";
    protected override string ButtonNamePrefix
    {
        get { return BUTTON_NAME_PREFIX; }
    }
    
    [Header("ModuleShopItemCell Params")]
    [SerializeField]
    private ModuleType moduleType = ModuleType.Cannon;

    [SerializeField]
    private tk2dBaseSprite sprUpgradeArrow;

    [SerializeField]
    private tk2dTextMesh lblLevel;

    [SerializeField]
    private bool oneSprite;

    [SerializeField]
    private bool changeUpgradeSpriteColorInsteadOfChangingSprite;

    [SerializeField]
    private Color moduleIndicatorColor = Color.white;
    
    [SerializeField]
    private Color awaitedModuleIndicatorColor = Color.white;

    public override EntityData Data
    {
        get { return GameData.moduleInfos != null && GameData.moduleInfos.ContainsKey(moduleType) ? GameData.moduleInfos[moduleType] : null; }
        // Assignments are discarded so Data always reflects GameData.moduleInfos.
        protected set { }
    }

    public ModuleData ModuleData
    {
        get { return Data as ModuleData; }
    }

    public ModuleType ModuleType
    {
        get { return moduleType; }
    }

    public int Level
    {
        // Reads 0 when there are no installed vehicle upgrades.
        get { return ProfileInfo.InstalledVehicleUpgrades != null ? ProfileInfo.InstalledVehicleUpgrades.ModuleLevels[ModuleType] : 0; }
    }

    #region UnityMessages

    private void Awake()
    {
        Dispatcher.Subscribe(EventId.VehiclesUpgradesReceived, OnVehiclesUpgradesReceived);
        Dispatcher.Subscribe(EventId.VehicleInstalled, OnVehicleInstalled);
        Dispatcher.Subscribe(EventId.ModuleReceived, OnModuleReceived);
    }

    private void OnDestroy()
    {
        Dispatcher.Unsubscribe(EventId.VehiclesUpgradesReceived, OnVehiclesUpgradesReceived);
        Dispatcher.Unsubscribe(EventId.VehicleInstalled, OnVehicleInstalled);
        Dispatcher.Unsubscribe(EventId.ModuleReceived, OnModuleReceived);
    }
    #endregion

    #region Parent's Methods

    /// <summary>
    /// Empty, so base Init never runs. The cell depends only on its inspector moduleType.
    /// </summary>
    public override void Init(params object[] parameters)
    {
    }

    #endregion

    #region Private Methods

    private void OnVehiclesUpgradesReceived(EventId id, EventInfo info)
    {
        UpdateElements();
    }

    private void OnVehicleInstalled(EventId id, EventInfo info)
    {
        UpdateElements();
    }

    private void OnApplicationPause(bool paused)
    {
        // Only a resume refreshes the cell, not a pause.
        if (paused)
            return;

        UpdateElements();
    }

    private void OnModuleReceived(EventId id, EventInfo info)
    {
        UpdateElements();
    }

    public override void UpdateElements()
    {
        if (Data == null || !gameObject.activeInHierarchy)
            return;

        lblLevel.text = Level.ToString();
        UpdateArrowSprite();
    }

    private void UpdateArrowSprite()
    {
        // As in Level, no installed vehicle upgrades leave nothing to show.
        if (ProfileInfo.InstalledVehicleUpgrades == null)
            return;

        // The module is awaited when the installed upgrades name its type as awaitedModule.
        var isAwaited = ProfileInfo.InstalledVehicleUpgrades.awaitedModule == ModuleData.type;
        // The arrow is hidden only when the module is fully upgraded and not awaited.
        sprUpgradeArrow.gameObject.SetActive(isAwaited || !ProfileInfo.InstalledVehicleUpgrades.IsModuleUpgradedMaximally(ModuleType));
        
        if (sprUpgradeArrow.gameObject.activeSelf || oneSprite)
        {
            if (changeUpgradeSpriteColorInsteadOfChangingSprite)
            {
                sprUpgradeArrow.color = isAwaited ? awaitedModuleIndicatorColor : moduleIndicatorColor;
            }
            else if (oneSprite)
            {
                sprUpgradeArrow.gameObject.SetActive(isAwaited);
            }
            else
            {
                // Otherwise the sprite is swapped between the awaited and normal arrow images.
                sprUpgradeArrow.SetSprite(isAwaited ? "strelka red" : "strelka");
            }
        }
    }

    #endregion
}
