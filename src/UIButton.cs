/*
 * Inspector-assigned references to a button's tk2d item, collider and depth mask.
 */
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public tk2dUIItem uiItem;
    public BoxCollider boxCollider;
    public tk2dUIMask depthMask;
}
