using System;
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The parts a tutorial step shows, loaded by name from the game's GUI prefabs.
/// </summary>
public enum TutorPrefab
{
    CharacterFromRes,
    TutorialMessage
}

/// <summary>
/// What holds a tutorial step's parts; its wrapper is shown while the step is active.
/// </summary>
[Serializable]
public class TutorialHolder
{
    public GameObject Wrapper;
}

/// <summary>
/// A step of the hangar's tutorial. It starts with the hangar, is active while the profile is at
/// its index (and, as a step decides, on its page), places its parts when it first becomes active
/// and refreshes on every page change; closing it moves the profile on to the next step.
/// </summary>
public abstract class Tutorial : MonoBehaviour
{
    #region Inspector

    [SerializeField]
    protected TutorialHolder holder;

    [SerializeField]
    protected Transform CharacterAnchor;

    [SerializeField]
    protected Transform TutorialMessageAnchor;

    #endregion

    #region Fields

    protected int index;
    protected string page;

    private bool partsInstantiated;

    #endregion

    #region Properties

    public virtual bool IsActive
    {
        get { return ProfileInfo.TutorialIndex == index; }
    }

    protected virtual float MessageXOffset
    {
        get { return 0f; }
    }

    protected virtual float MessageYOffset
    {
        get { return 0f; }
    }

    protected virtual float CharacterXOffset
    {
        get { return 0f; }
    }

    protected virtual float CharacterYOffset
    {
        get { return 0f; }
    }

    protected virtual bool isBattleTutor
    {
        get { return false; }
    }

    #endregion

    #region UnityMessages

    protected virtual void Awake()
    {
        Dispatcher.Subscribe(EventId.AfterHangarInit, Init);
        Dispatcher.Subscribe(EventId.PageChanged, OnPageChanged);
    }

    protected virtual void OnDestroy()
    {
        Dispatcher.Unsubscribe(EventId.AfterHangarInit, Init);
        Dispatcher.Unsubscribe(EventId.PageChanged, OnPageChanged);
    }

    #endregion

    protected virtual void Init(EventId id = 0, EventInfo info = null)
    {
        partsInstantiated = false;
    }

    /// <summary>
    /// Places the parts the first time the step is active, and runs the step's refresh.
    /// </summary>
    public void Refresh()
    {
        if (IsActive && !partsInstantiated)
        {
            partsInstantiated = true;
            InstantiateTutorialParts();
        }
        StartCoroutine(RefreshingRoutine());
    }

    /// <summary>
    /// The step is done: the profile goes on to the next step and the step's parts are removed.
    /// </summary>
    public void CloseTutorial(EventId id = 0, EventInfo info = null)
    {
        if (ProfileInfo.TutorialIndex == index)
        {
            ProfileInfo.TutorialIndex++;
        }
        foreach (Transform anchor in new[] { CharacterAnchor, TutorialMessageAnchor })
        {
            foreach (Transform part in anchor)
            {
                Destroy(part.gameObject);
            }
        }
        Refresh();
    }

    protected abstract void InstantiateTutorialParts();

    protected virtual IEnumerator RefreshingRoutine()
    {
        holder.Wrapper.SetActive(IsActive);
        yield break;
    }

    /// <summary>
    /// Loads the part and places it under the parent (the anchor when none is given): at the world
    /// position if adjustPos, else at the position in the parent, raised by yOffset; its label shows
    /// the text of the key and the whole part goes to the layer named, if any.
    /// </summary>
    protected async Task<GameObject> InstantiateTutorialPart(TutorPrefab tutorPrefab, Transform anchor, Vector3 position, float yOffset = 0f,
        Transform parentTransform = null, bool adjustPos = true, string key = null, string overrideLayerName = null)
    {
        var prefab = Resources.Load<GameObject>(string.Format("{0}/GuiPrefabs/Tutorial/{1}", GameManager.CurrentResourcesFolder, tutorPrefab));
        if (prefab == null)
        {
            Debug.LogError(string.Format("There is no tutorial part {0}", tutorPrefab));
            return null;
        }

        var part = Instantiate(prefab, parentTransform != null ? parentTransform : anchor, false);
        Vector3 placement = position + Vector3.up * yOffset;
        if (adjustPos)
        {
            part.transform.position = placement;
        }
        else
        {
            part.transform.localPosition = placement;
        }

        var label = part.GetComponentInChildren<tk2dTextMesh>(true);
        if (key != null && label != null)
        {
            label.text = Localizer.GetText(key);
        }

        int layer = LayerMask.NameToLayer(overrideLayerName);
        if (layer >= 0)
        {
            foreach (var partObject in part.GetComponentsInChildren<Transform>(true))
            {
                partObject.gameObject.layer = layer;
            }
        }
        return part;
    }

    private void OnPageChanged(EventId id, EventInfo info)
    {
        Refresh();
    }
}
