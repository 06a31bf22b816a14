/*
 * Enum of battle turret state ids numbered from 1 to 6, so the default value 0 names no state.
 */
namespace BattleDroneEnemySearching
{
    public enum BattleTurretStates
    {
        AppearingId = 1,
        SearchingId = 2,
        AttackId = 3,
        WaitingTargetId = 4,
        CloneRegularId = 5,
        OfflineId = 6,
    }
}
