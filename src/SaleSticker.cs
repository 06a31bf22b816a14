using UnityEngine;

/// <summary>
/// The sticker on a discounted item, showing the discount.
/// </summary>
public class SaleSticker : MonoBehaviour
{
    [SerializeField] private tk2dTextMesh lblDiscount;

    [SerializeField] private string formatString = "-{0}%";

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    public void SetTextWithFormatString(int discount)
    {
        lblDiscount.text = string.Format(formatString, discount);
    }
}
