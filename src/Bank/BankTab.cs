using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tab of the bank window; its factory makes the tab's lots under the lots root.
/// </summary>
public abstract class BankTab : MonoBehaviour
{
    #region Inspector

    [SerializeField]
    protected Transform itemsRoot;

    #endregion

    #region Fields

    protected ItemsFactory factory;

    #endregion

    #region Properties

    public int ItemsCount
    {
        get { return factory.Count; }
    }

    #endregion

    #region Initialization

    protected virtual void Awake()
    {
        factory = new ItemsFactory(itemsRoot ? itemsRoot : transform);
    }

    protected virtual void OnDestroy()
    {
    }

    #endregion

    #region Operations

    public abstract void CreateOrUpdateItems();

    #endregion

    /// <summary>
    /// Makes the lots of a tab and keeps them until they are removed or destroyed.
    /// </summary>
    public class ItemsFactory
    {
        private readonly Transform parent;
        private readonly List<IItem> items = new List<IItem>();

        public ItemsFactory(Transform parent)
        {
            this.parent = parent;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IItem Create(GameObject prefab, object[] parameters)
        {
            IItem item = Instantiate(prefab, parent, false).GetComponent<IItem>();
            item.Initialize(parameters);
            items.Add(item);
            return item;
        }

        public void Remove(IItem item)
        {
            items.Remove(item);
        }

        public void DestroyAll()
        {
            foreach (IItem item in items)
            {
                Destroy(item.gameObject);
            }
            items.Clear();
        }
    }
}
