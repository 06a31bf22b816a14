/*
 * Adds up to three percentage labels to a bodykit cell, filled from the decal's parameter values
 * after the base redraw. One positive value goes to param1, two go to param2 and param3, and any
 * other count hides all three.
 */
using System.Linq;

using UnityEngine;

public class DecalShopItemCell : BodykitShopItemCell
{
    #region Inspector

    [SerializeField]
    protected tk2dTextMesh param1;

    [SerializeField]
    protected tk2dTextMesh param2;

    [SerializeField]
    protected tk2dTextMesh param3;

    #endregion

    public override void UpdateElements()
    {
        base.UpdateElements();

        if (param1 && param2 && param3 && BodykitData != null)
        {
            // Each value is cast to float, multiplied by 100 and rounded, and values that are not
            // positive are dropped. For example, 0.25 gives 25, while 0.004 gives 0.4, rounds to 0
            // and is removed. Order follows the dictionary's Values.
            var parameters = BodykitData.parameters.Values.Select(x => System.Convert.ToInt32((float) x * 100f)).Where(x => x > 0).ToList();

            switch (parameters.Count)
            {
                case 1:
                    param2.gameObject.SetActive(false);
                    param3.gameObject.SetActive(false);
                    param1.gameObject.SetActive(true);
                    param1.text = parameters[0] + "%";
                    break;

                case 2:
                    param1.gameObject.SetActive(false);
                    param2.gameObject.SetActive(true);
                    param3.gameObject.SetActive(true);
                    param2.text = parameters[0] + "%";
                    param3.text = parameters[1] + "%";
                    break;

                // Covers zero values and three or more values.
                default:
                    param1.gameObject.SetActive(false);
                    param2.gameObject.SetActive(false);
                    param3.gameObject.SetActive(false);
                    break;
            }
        }
    }
}
