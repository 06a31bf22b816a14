using UnityEngine;

/// <summary>
/// The battle's camera; the main vehicle takes it into its hierarchy.
/// </summary>
public class BattleCamera : MonoBehaviour
{
    public static BattleCamera Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }
}
