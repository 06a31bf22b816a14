/// <summary>
/// Contract for a purchasable item with a product id string and a waiting indicator.
/// </summary>
public interface IPurchasableItem
{
    string TelroNoProductID { get; }

    WaitingIndicatorBase WaitingIndicator { get; }
}
