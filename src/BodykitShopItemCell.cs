/*
 * Draws one bodykit shop item as a button cell and keeps it in step with that item's data. Init
 * names the cell from the button prefix and item id, hooks it to the scrollable area passed as its
 * second parameter, and caches the data as BodykitData. UpdateElements then redraws the
 * description, lock state, required level, VIP icon, image and sale sticker from that data.
 * Subclasses choose the sprite through GetStickerId. UpdateElements needs Init to have set
 * BodykitData first.
 */
using UnityEngine;

public abstract class BodykitShopItemCell : ShopItemCell
{
    private const string BUTTON_NAME_PREFIX = "btnBodykit";
    protected override string ButtonNamePrefix
    {
        get { return BUTTON_NAME_PREFIX; }
    }

    #region Inspector

    [SerializeField]
    protected ActivatedUpDownButton lockScript;

    [SerializeField]
    protected tk2dBaseSprite sprImage;

    [SerializeField]
    protected tk2dBaseSprite sprLockedImage;

    [SerializeField]
    protected GameObject icoVipObject;

    [SerializeField]
    protected tk2dTextMesh lblLockedUntilLevel;

    [SerializeField]
    public SaleSticker saleSticker;

    [SerializeField]
    protected tk2dTextMesh[] descriptionLabels;

    #endregion

    #region Properties

    public BodykitData BodykitData { get; private set; }

    #endregion

    #region ProtectedMethods

    /// <summary>
    /// parameters[1] must be the tk2dUIScrollableArea. The name is built from Data after base.Init
    /// has run.
    /// </summary>
    public override void Init(params object[] parameters)
    {
        base.Init(parameters);
        
        name = string.Format("{0}_{1}", ButtonNamePrefix, Data.Id);
        InitScrollableArea(parameters[1] as tk2dUIScrollableArea);
        BodykitData = Data as BodykitData;
    }

    public override void UpdateElements()
    {
        // Cells with no data or hidden in the hierarchy are left as they are until the next call.
        if (Data == null || !gameObject.activeInHierarchy)
            return;

        // An empty description leaves the labels with their previous text.
        if (!string.IsNullOrEmpty(Data.Description))
        {
            HelpTools.SetTextToAllLabelsInCollection(descriptionLabels, Data.Description);
        }

        lockScript.Activated = !Data.LockCondition;

        // The level label is written only while the item is locked, so an unlocked cell keeps its
        // old text.
        if (lblLockedUntilLevel != null && Data.LockCondition)
        {
            lblLockedUntilLevel.text = Data.AvailabilityLevel.ToString();
        }

        icoVipObject.SetActive(Data.IsForVip);

        sprImage.SetSprite(sprImage.Collection, GetStickerId());

        if (sprLockedImage)
        {
            // Uses sprImage's collection and sticker id, so the locked and normal images show the
            // same picture.
            sprLockedImage.SetSprite(sprImage.Collection, GetStickerId());
        }

        if (lockScript)
        {
            lockScript.Activated = !BodykitData.LockCondition;
        }

        if (saleSticker)
        {
            // Patterns and decals hide the sticker once the installed vehicle owns the item. Other
            // types show it whenever a discount is active.
            if (BodykitData.Type == ShopItemType.Pattern)
            {
                saleSticker.SetActive(BodykitData.HasActiveDiscount && !ProfileInfo.InstalledUserVehicle.Upgrades.OwnedCamouflages.ContainsKey(BodykitData.Id));
            }
            else if (BodykitData.Type == ShopItemType.Decal)
            {
                saleSticker.SetActive(BodykitData.HasActiveDiscount && !ProfileInfo.InstalledUserVehicle.Upgrades.OwnedDecals.ContainsKey(BodykitData.Id));
            }
            else
            {
                saleSticker.SetActive(BodykitData.HasActiveDiscount);
            }

            // Text is set only for an active discount, so a hidden sticker keeps its last text.
            if (BodykitData.HasActiveDiscount)
            {
                saleSticker.SetTextWithFormatString(BodykitData.DiscountVal);
            }
        }
    }

    /// <summary>
    /// The default sprite name is the item's IdString.
    /// </summary>
    protected virtual string GetStickerId()
    {
        return BodykitData.IdString;
    }
    #endregion
}
