using System;
using UnityEngine;

/// <summary>
/// The hangar's tutorial: the main menu's buttons that its steps point at.
/// </summary>
public class TutorialsController : MonoBehaviour
{
    [Serializable]
    public class MainMenuButtons
    {
        public Transform VehicleShopBtn;
    }

    public static TutorialsController Instance { get; private set; }

    public MainMenuButtons mainMenuButtons;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
