/*
 * Keeps the owning turret on its target. It drops to WaitingTarget when no target can be reached,
 * or to Searching when a periodic visibility check fails. Otherwise it turns toward the target and
 * fires at the pace of a reload timer.
 */
using System.Threading.Tasks;
using Common.Optimizations;
using UnityEngine;

public class BattleTurret_Attack : BaseBattleTurretState
{
    private readonly RepeatingOptimizer reloader;
	private readonly RepeatingOptimizer visibilityRefresher;

	public BattleTurret_Attack
        (
		    Battle.AI.StateMachines.IStateMachineController<BattleDroneEnemySearching.BattleTurretStates> stateMachineController,
		    BattleDroneEnemySearching.IBattleTurret battleTurret,
            float reloadTime
        )
        : base(stateMachineController, battleTurret)
    {
		reloader = new RepeatingOptimizer(reloadTime, false);
	    // Visibility is checked on its own 0.25-second timer rather than on every update.
	    visibilityRefresher = new RepeatingOptimizer(0.25f, false);
    }

    public override string Name { get { return "Attack"; } }

	public async override void OnEnter(Battle.AI.StateMachines.IState prevState)
	{
		// The refresher is reset to a small negative offset before the immediate UpdateState call,
		// then reset again to a random offset scaled by 0.15.
		visibilityRefresher.Reset(-0.001f, false);

		await UpdateState();

		visibilityRefresher.Reset((float)MiscTools.random.NextDouble() * 0.15f, false);
	}

    public async override Task UpdateState()
    {
	   // Losing the target is checked first, so Target is not dereferenced when it cannot be
	   // reached.
	   if (!BattleTurret.HasAccessibleTarget())
	   {
		StateMachineController.SetState(BattleDroneEnemySearching.BattleTurretStates.WaitingTargetId);
		return;
	   }

	   // The && short-circuit means CanCatch runs only when the refresher grants permission.
	   if (visibilityRefresher.AskPermission() && !BattleTurret.CanCatch(BattleTurret.Target))
	   {
		StateMachineController.SetState(BattleDroneEnemySearching.BattleTurretStates.SearchingId);
		return;
	   }

       bool isRotated = BattleTurret.RotateToPoint(BattleTurret.Target.Turret.position);
       // The reloader is asked only once aimed, as CloneRegular does.
       if (isRotated && reloader.AskPermission())
       {
            // Distance runs from the turret transform to the target's root transform, not to the
            // Target.Turret point used for aiming.
            float distance = Vector3.Distance(BattleTurret.TurretTransform.position, BattleTurret.Target.transform.position);
            await BattleTurret.Attack(distance);
       }
    }
}
