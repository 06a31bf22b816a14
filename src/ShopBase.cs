/*
 * Generic base for a hangar shop page built from item cells. One instance per shop type is reached
 * through the static Instance, which is set in Awake and cleared in OnDestroy. Selectors maps item
 * ids to cells, and itemsIdsList gives each id's toggle index, so both must hold the same items in
 * toggle-button order. Page-change events drive OnOpen and OnClose. Choosing a toggle recomputes
 * the scroll target and, while the page is shown, sets up the action box. Update passes
 * scrollPosition to GUIController.ScrollPanel each frame and keeps the value it returns.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ShopBase<TShop, TItemCellScript> : MonoBehaviour
    where TShop : ShopBase<TShop, TItemCellScript>
    where TItemCellScript : ShopItemCell
{
    #region This

    public static TShop Instance { get; private set; }

    #endregion

    #region Inspector Properties

    [SerializeField]
    protected TItemCellScript shopItemCellPrefab;

    [SerializeField]
    private tk2dUIToggleButtonGroup toggleButtonGroup;

    [SerializeField]
    protected tk2dUIScrollableArea scrollableArea;

    #endregion

    #region Properties

    private ToggleBehaviourWithoutPagesBase<int> toggleBehaviour;

    /// <summary>
    /// Created on first use rather than in Awake, and registers OnItemSelected as the selection
    /// callback.
    /// </summary>
    protected ToggleBehaviourWithoutPagesBase<int> ToggleBehaviour
    {
        get
        {
            if (toggleBehaviour == null)
            {
                toggleBehaviour = new ToggleBehaviourWithoutPagesBase<int>(toggleButtonGroup, OnItemSelected);
            }

            return toggleBehaviour;
        }
    }

    public bool IsShopFilled
    {
        get { return Selectors != null && Selectors.Count > 0; }
    }

    public TItemCellScript SelectedShopItemScript
    {
        get
        {
            // Requires a selected toggle button whenever Selectors has entries. The cell is read
            // from that button's components.
            return IsShopFilled
                ? ToggleBehaviour?.ToggleButtonGroup?.SelectedToggleButton.GetComponent<TItemCellScript>()
                : null;
        }
    }

    public IShopItemData SelectedItemData
    {
        get
        {
            return SelectedShopItemScript == null
                ? null
                : SelectedShopItemScript.Data;
        }
    }

    public Dictionary<int, TItemCellScript> Selectors { get; set; }

    public static bool ContainsItem(int itemId)
    {
        // Returns false when there is no live instance or no Selectors.
        return Instance != null && Instance.Selectors != null ? Instance.Selectors.ContainsKey(itemId) : false;
    }

    public bool IsInShop
    {
        get { return GUIPager.ActivePageName == GuiPageName; }
    }

    #endregion

    #region AbstractProperties

    public abstract string GuiPageName { get; }

    #endregion

    #region PrivateFields

    protected List<TItemCellScript> itemsList;
    protected List<int> itemsIdsList;

    /// <summary>
    /// Holds the selected item's id when the page closes, or -1 when nothing was selected.
    /// </summary>
    protected int lastClickedItemIdBeforeHidingWindow;

    /// <summary>
    /// Stays -1 until the first selection, and Update passes it on as is.
    /// </summary>
    private float scrollPosition = -1;

    #endregion

    #region PropertiesManagment

    protected virtual AudioClip SelectSound
    {
        get { return HangarController.Instance.tankSelectSound; }
    }

    #endregion

    #region UnityMessages

    protected virtual void Awake()
    {
        // The cast only succeeds when the concrete shop is TShop. A later instance replaces an
        // earlier one.
        Instance = (TShop) this;
        Dispatcher.Subscribe(EventId.PageChanged, OnPageChanged);
    }

    protected virtual void OnDestroy()
    {
        Instance = null;
        Dispatcher.Unsubscribe(EventId.PageChanged, OnPageChanged);
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void OnPageChanged(EventId id, EventInfo ei)
    {
        EventInfo_U info = (EventInfo_U) ei;
        string closePageName = (string) info[0];
        string openPageName = (string) info[1];

        if (openPageName == GuiPageName)
        {
            OnOpen();
        }

        if (closePageName == GuiPageName)
        {
            // Recorded before OnClose so overrides can still read the selection.
            lastClickedItemIdBeforeHidingWindow = SelectedItemData != null ? SelectedItemData.Id : -1;
            OnClose();
        }
    }

    protected virtual void OnOpen()
    {
    }

    protected virtual void OnClose()
    {
    }

    #endregion

    #region Public Methods

    public virtual void FillPanel()
    {
    }

    public void SelectItem(int itemId = -1)
    {
        // The default -1, any id of 0 or below, and unknown ids do nothing. Selectors must not be
        // null here.
        if (itemId <= 0 || !Selectors.ContainsKey(itemId))
            return;

        // The toggle index comes from itemsIdsList, so that list has to match the button order.
        ToggleBehaviour.SetCurrentToggleId(itemsIdsList.IndexOf(itemId));
    }

    #endregion

    #region Private Methods

    protected virtual void OnItemSelected(tk2dUIToggleButtonGroup btnGroup)
    {
        // Scrolling is recomputed on every selection, even when the page is not shown.
        RewindToSelectedToggle();
        if (IsInShop)
        {
            SetupActionBox();
        }
    }

    protected virtual void SetupActionBox()
    {
    }

    protected virtual void SendFilledEvent()
    {
    }

    protected void RewindToSelectedToggle()
    {
        // Converts the cell's x into a fraction of the scrollable range, 0 to 1. For example, with x=900,
        // half width 480 and content 2880: (900-480)/(2880-960) = 0.21875.
        scrollPosition = Mathf.Clamp01(
            (SelectedShopItemScript.transform.localPosition.x - GUIController.halfScreenWidth)
            /
            (scrollableArea.ContentLength - GUIController.halfScreenWidth * 2));

        if (GUIPager.ActivePageName == GuiPageName)
            scrollPosition += 2f;
    }

    protected virtual void Update()
    {
        // Scrolling pauses while GameData.timeGettingError is set.
        if (!GameData.timeGettingError)
            scrollPosition = GUIController.ScrollPanel(scrollableArea, scrollPosition);
    }

    #endregion
}
