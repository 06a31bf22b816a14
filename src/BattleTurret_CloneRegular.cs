/*
 * Runs the turret on copies that do not own the Photon view. It aims and fires at the current
 * target, and it returns to its resting rotation when no target can be reached. It never
 * transitions to another state and makes no visibility check.
 */
using System.Threading.Tasks;
using Common.Optimizations;
using UnityEngine;

public class BattleTurret_CloneRegular : BaseBattleTurretState
{
    private readonly RepeatingOptimizer reloader;
	private readonly RepeatingOptimizer visibilityRefresher;

	public BattleTurret_CloneRegular
        (
		    Battle.AI.StateMachines.IStateMachineController<BattleDroneEnemySearching.BattleTurretStates> stateMachineController,
		    BattleDroneEnemySearching.IBattleTurret battleTurret,
            float reloadTime
        )
        : base(stateMachineController, battleTurret)
    {
		reloader = new RepeatingOptimizer(reloadTime, false);
	    visibilityRefresher = new RepeatingOptimizer(0.2f, false);
    }

    public override string Name { get { return "CloneRegular"; } }

	public async override void OnEnter(Battle.AI.StateMachines.IState prevState)
	{
		visibilityRefresher.Reset(-0.001f, false);

		await UpdateState();

		visibilityRefresher.Reset((float)MiscTools.random.NextDouble() * 0.15f, false);
	}

    public async override Task UpdateState()
    {
	   // With no reachable target the turret only straightens itself and stays in this state.
	   if (!BattleTurret.HasAccessibleTarget())
	   {
		    BattleTurret.ReturnToNormalRotation ();
		    return;
	   }
	   // Because of the && short-circuit, the reloader is asked only after RotateToPoint reports
	   // the turret is aimed.
	   if (BattleTurret.RotateToPoint(BattleTurret.Target.Turret.position) && reloader.AskPermission())
	   {
		    float distance = Vector3.Distance(BattleTurret.TurretTransform.position, BattleTurret.Target.transform.position);
		    await BattleTurret.Attack(distance);
	   }
    }
}
