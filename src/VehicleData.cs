using System;

/// <summary>
/// A vehicle's battle data: whose it is and its characteristics.
/// </summary>
[Serializable]
public class VehicleData
{
    public int playerId;
    public int team;
    public int armor = 100;
    public int attack = 10;
    public float reloadTime = 1f;
    /// <summary>Speed level in percent: 100 is the normal speed.</summary>
    public float speed = 100f;
    public int decalId;
    /// <summary>The spine's turn speed in percent of the camera's, above 0 and at most 100.</summary>
    public float spineRotationPercentagesSpeed = 100f;
}

/// <summary>
/// What PhotonNetwork.Instantiate hands a vehicle as its instantiation data (its first item).
/// </summary>
public class VehicleInstantiationData
{
    public VehicleData Data;

    /// <summary>The vehicle's super weapon, if it has one.</summary>
    public BattleConsumable SuperWeapon;

    /// <summary>The bot's part of the data; null for a player's vehicle.</summary>
    public BotInstantiationData AsBot()
    {
        return this as BotInstantiationData;
    }
}

public class BotInstantiationData : VehicleInstantiationData
{
    public BotBehaviour BotBehaviour;
}
