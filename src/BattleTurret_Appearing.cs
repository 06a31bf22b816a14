/*
 * Holds the turret while its appearing coroutine runs, then hands control to Searching on the
 * instance that owns the Photon view, or to CloneRegular on every other copy.
 */
using System.Threading.Tasks;

public class BattleTurret_Appearing : BaseBattleTurretState
{
    public BattleTurret_Appearing(
        Battle.AI.StateMachines.IStateMachineController<BattleDroneEnemySearching.BattleTurretStates> stateMachineController,
        BattleDroneEnemySearching.IBattleTurret battleTurret)
        : base(stateMachineController, battleTurret)
    {
    }

    public override string Name { get { return "Appearing"; } }

    public override void OnEnter(Battle.AI.StateMachines.IState prevState)
    {
        // The coroutine is started once on entry, and UpdateState then polls IsAppeard every
        // update.
        BattleTurret.RunAppearingCoroutine();
    }

    public async override Task UpdateState()
    {
        // The state does not change until the appearance has finished.
        if (BattleTurret.IsAppeard)
        {
            if (BattleTurret.PhotonViewIsMine)
            {
                StateMachineController.SetState(BattleDroneEnemySearching.BattleTurretStates.SearchingId);
            }
            else
            {
                StateMachineController.SetState(BattleDroneEnemySearching.BattleTurretStates.CloneRegularId);
            }
        }
    }
}
