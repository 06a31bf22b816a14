/*
 * Extends the page-less toggle contract with page controllers, set up from an array of GameObjects
 * and fetched per tab or for the current tab.
 */
using UnityEngine;

public interface IToggleBehaviourWithPages<T> : IToggleBehaviourWithoutPages<T> where T : struct
{
    void SetupTogglablePageControllers(GameObject[] toggleElements);
    ITogglablePageController GetTogglablePageController(T tab);
    ITogglablePageController GetCurrentTogglablePageController();
}
