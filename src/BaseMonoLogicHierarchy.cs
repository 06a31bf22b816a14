/*
 * Abstract contract for detaching a robot part, reattaching it at its fixed point, and
 * synchronising it.
 */
using UnityEngine;

public abstract class BaseMonoLogicHierarchy : MonoBehaviour
{
    public abstract void GoToFreeRotation();

    public abstract void GoToHardPointInHierarchy();

    public abstract void Synchronisation();
}
