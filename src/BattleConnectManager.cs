/// <summary>
/// The battle's connection to the room.
/// </summary>
public static class BattleConnectManager
{
    public static bool IsMasterClient => PhotonNetwork.isMasterClient;
}
