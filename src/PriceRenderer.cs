using UnityEngine;

/// <summary>
/// Shows a price: its amount on the label and its currency's icon.
/// </summary>
public class PriceRenderer : MonoBehaviour
{
    [SerializeField] private tk2dTextMesh lblValue;

    [SerializeField] private tk2dBaseSprite sprCurrency;

    private ProfileInfo.Price price;

    public ProfileInfo.Price Price
    {
        get { return price; }
        set
        {
            price = value;
            lblValue.text = price.value.ToString();
            if (sprCurrency)
            {
                sprCurrency.SetSprite(price.currency.ToString());
            }
        }
    }
}
