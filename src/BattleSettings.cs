using UnityEngine;

/// <summary>
/// Tuning of the battle, an asset in Resources.
/// </summary>
public class BattleSettings : ScriptableObject
{
    private static BattleSettings _instance;

    /// <summary>How strongly the camera sways with the vehicle's movement.</summary>
    public float CoeffForBattleCameraShifts = 1f;

    public static BattleSettings Instance => _instance ? _instance : _instance = Resources.Load<BattleSettings>("BattleSettings");
}
