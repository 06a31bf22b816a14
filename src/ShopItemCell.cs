using UnityEngine;

/// <summary>
/// A cell of a shop's list showing one item. The shop calls Init with the item's data first, then
/// UpdateElements.
/// </summary>
public abstract class ShopItemCell : MonoBehaviour
{
    protected abstract string ButtonNamePrefix { get; }

    public virtual EntityData Data { get; protected set; }

    /// <summary>
    /// The list the cell scrolls in.
    /// </summary>
    public tk2dUIScrollableArea ScrollableArea { get; private set; }

    /// <summary>
    /// parameters[0] is the item's data.
    /// </summary>
    public virtual void Init(params object[] parameters)
    {
        Data = parameters[0] as EntityData;
    }

    public virtual void UpdateElements()
    {
    }

    public void InitScrollableArea(tk2dUIScrollableArea scrollableArea)
    {
        ScrollableArea = scrollableArea;
    }
}
