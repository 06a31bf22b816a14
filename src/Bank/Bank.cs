using UnityEngine;

/// <summary>
/// The bank window. Its kits tab is offered only while the tab has lots.
/// </summary>
public class Bank : MonoBehaviour
{
    #region Inspector

    [SerializeField]
    private BankTab kitsTab;

    [SerializeField]
    private GameObject kitsTabButton;

    #endregion

    public static Bank Instance { get; private set; }

    #region UnityMessages

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    #endregion

    public void UpdateKitsTabState()
    {
        kitsTabButton.SetActive(kitsTab.ItemsCount > 0);
    }
}
