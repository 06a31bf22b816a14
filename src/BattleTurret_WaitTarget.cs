/*
 * Waits for a target after the turret loses one. It moves to Attack as soon as a target can be
 * reached, or to Searching once the timeout set in the constructor elapses.
 */
using System.Threading.Tasks;
using Common.Optimizations;
using UnityEngine;

public class BattleTurret_WaitTarget : BaseBattleTurretState
{
    private UnscaledTimer timer;
	
	public BattleTurret_WaitTarget
        (
		    Battle.AI.StateMachines.IStateMachineController<BattleDroneEnemySearching.BattleTurretStates> stateMachineController,
		    BattleDroneEnemySearching.IBattleTurret battleTurret, float timeOut
        )
        : base(stateMachineController, battleTurret)
    {
		timer = new UnscaledTimer(timeOut);
    }

    public override string Name { get { return "WaitingTarget"; } }

	public override void OnEnter(Battle.AI.StateMachines.IState previousState)
	{
		// The timer restarts on every entry, so the timeout counts from the moment this state is
		// entered.
		timer.Start();
	}

    public async override Task UpdateState()
    {
		// The target is checked before the timeout, so a target found on the same update as the
		// timeout still leads to Attack.
		if (BattleTurret.HasAccessibleTarget())
		{
			StateMachineController.SetState(BattleDroneEnemySearching.BattleTurretStates.AttackId);
		}
		else if (timer.IsTimeElapsed())
		{
			StateMachineController.SetState(BattleDroneEnemySearching.BattleTurretStates.SearchingId);
		}
    }
}
