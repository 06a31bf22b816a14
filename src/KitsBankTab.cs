/*
 * Fills the bank's kits tab from ProfileInfo.bankKits whenever profile data arrives from the
 * server. CreateOrUpdateItems first destroys all current items. It then creates one item for each
 * kit that is flagged to show, is inside its time window and has a prefab that loads. Each item
 * reports its own destruction, which removes it from the factory and refreshes the tab state.
 */
using BankKits;
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class KitsBankTab : BankTab
{
    #region Initialization
    protected override void Awake()
    {
        base.Awake();

        // subscribe to server event
        Dispatcher.Subscribe(EventId.ProfileInfoLoadedFromServer, OnProfileInfoLoadedFromServer, 3);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // unsubscribe from server event
        Dispatcher.Unsubscribe(EventId.ProfileInfoLoadedFromServer, OnProfileInfoLoadedFromServer);
    }

    #endregion


    #region EventHandlers

    void OnProfileInfoLoadedFromServer(EventId id, EventInfo info)
    {
        CreateOrUpdateItems();
    }

    void SomeItemDestructed(IItem item)
    {
        factory.Remove(item);
        Bank.Instance?.UpdateKitsTabState();
    }

    #endregion

    #region Operations

    public override void CreateOrUpdateItems()
    {
        factory.DestroyAll();

        // Create new Kits
        foreach(var tab in ProfileInfo.bankKits)
        {
            foreach(var kitEntry in tab.Value)
            {
                NewbieKit kit = kitEntry.Value;

                // The window is half-open, from AvailableFrom up to but not including AvailableTo,
                // so with both at 0 a kit never shows.
                if (!kit.NeedToShow || kit.AvailableFrom > GameData.CorrectedCurrentTimeStamp || kit.AvailableTo <= GameData.CorrectedCurrentTimeStamp)
                {
                    continue;
                }

                GameObject prefab = Resources.Load<GameObject>(kit.PrefabPath);

                if (prefab == null)
                {
                    Debug.LogError(string.Format("Can't create Bank kit lot {0}", kit.PrefabPath));
                    continue;
                }

                // The kit is passed to the created item as its only parameter.
                IItem item = factory.Create(prefab, new object[] { kit});

                ((BankKits.KitBehaviour)item).OnSelfDestruction += SomeItemDestructed;
            }
        }

        Bank.Instance.UpdateKitsTabState();
    }

    #endregion
}
