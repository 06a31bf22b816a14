using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The shop of the installed vehicle's modules. Its cells stand in its list, one per module type; a
/// cell is shown for each module the vehicle has and the shop's data describes. The selected module
/// is the one in view, which the module window shows; buying it or having it delivered asks the
/// game server, whose answer brings the vehicle's new upgrades.
/// </summary>
public class ModuleShop : ShopBase<ModuleShop, ModuleShopItemCell>
{
    #region Properties

    public override string GuiPageName
    {
        get { return "Armory"; }
    }

    public ModuleType ModuleInViewType { get; private set; }

    public ModuleData ModuleInViewData
    {
        get { return GameData.moduleInfos[ModuleInViewType]; }
    }

    #endregion

    #region UnityMessages

    protected override void Awake()
    {
        base.Awake();
        // Ahead of its cells, so that a cell the new vehicle lacks is hidden before the cells refresh.
        Dispatcher.Subscribe(EventId.VehicleInstalled, OnVehicleInstalled, 1);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Dispatcher.Unsubscribe(EventId.VehicleInstalled, OnVehicleInstalled);
    }

    protected override void OnOpen()
    {
        FillPanel();
    }

    #endregion

    #region Public Methods

    public override void FillPanel()
    {
        var vehicleUpgrades = ProfileInfo.InstalledVehicleUpgrades;
        itemsList = new List<ModuleShopItemCell>();
        foreach (var cell in scrollableArea.GetComponentsInChildren<ModuleShopItemCell>(true))
        {
            bool isShown = cell.Data != null && vehicleUpgrades != null && vehicleUpgrades.ModuleLevels.ContainsKey(cell.ModuleType);
            cell.gameObject.SetActive(isShown);
            if (isShown)
            {
                itemsList.Add(cell);
            }
        }
        itemsIdsList = itemsList.Select(cell => cell.Data.Id).ToList();
        Selectors = itemsList.ToDictionary(cell => cell.Data.Id);
        ToggleBehaviour.ToggleButtonGroup.AddNewToggleButtons(itemsList.Select(cell => cell.GetComponent<tk2dUIToggleButton>()).ToArray());
        foreach (var cell in itemsList)
        {
            cell.UpdateElements();
        }

        // The module in view stays in view; else the first one comes into view.
        var inView = itemsList.FirstOrDefault(cell => cell.ModuleType == ModuleInViewType) ?? itemsList.FirstOrDefault();
        if (inView != null)
        {
            ToggleBehaviour.SetCurrentToggleId(itemsList.IndexOf(inView), true);
        }
    }

    public void BuySelectedModule()
    {
        SendModuleRequest("buyModule");
    }

    public void DeliverModule()
    {
        SendModuleRequest("deliverModule");
    }

    #endregion

    #region Private Methods

    protected override void OnItemSelected(tk2dUIToggleButtonGroup btnGroup)
    {
        ModuleInViewType = ((ModuleData)SelectedItemData).type;
        base.OnItemSelected(btnGroup);
    }

    protected override void SetupActionBox()
    {
        Dispatcher.Send(EventId.ModuleSelected, new EventInfo_I((int)ModuleInViewType));
    }

    private void OnVehicleInstalled(EventId id, EventInfo info)
    {
        FillPanel();
    }

    private void SendModuleRequest(string method)
    {
        Http.Manager.Instance().Send(method,
            new Dictionary<string, object> { { "vehicleId", ProfileInfo.InstalledVehicle }, { "module", ModuleInViewType.ToString() } },
            OnModuleAnswer);
    }

    /// <summary>
    /// A paid answer brings the vehicle's upgrades; an unpaid one changes nothing.
    /// </summary>
    private void OnModuleAnswer(JsonPrefs answer)
    {
        if (!answer.ValueBool("paid"))
        {
            return;
        }
        ProfileInfo.LoadVehicleUpgrades(answer);
        Dispatcher.Send(EventId.VehiclesUpgradesReceived, new EventInfo_SimpleEvent());
    }

    #endregion
}
