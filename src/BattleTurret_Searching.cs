/*
 * Each search period, picks the enemy the strategy rates most suitable among those the turret can
 * catch, makes it the target and switches the state machine to attack. Between searches, or when
 * no enemy qualifies, the turret returns to its normal rotation. The search timer is reset on
 * entering the state.
 */
using System.Threading.Tasks;
using Common.Optimizations;

public class BattleTurret_Searching : BaseBattleTurretState
{
    private readonly RepeatingOptimizer searcher;

    public BattleTurret_Searching
        (
            Battle.AI.StateMachines.IStateMachineController<BattleDroneEnemySearching.BattleTurretStates> stateMachineController,
            BattleDroneEnemySearching.IBattleTurret battleTurret,
            float searchPeriod
        )
        : base(stateMachineController, battleTurret)
    {
        searcher = new RepeatingOptimizer(searchPeriod, false);
    }

    public override string Name { get { return "Searching"; } }

    public override void OnEnter(Battle.AI.StateMachines.IState prevState)
    {
        searcher.Reset(-0.001f, false);
    }

    /// <summary>
    /// Every search period the strategy's best enemy that the turret can catch becomes the target
    /// (handed to all clients) and the turret attacks it, else the target is dropped; meanwhile it idles.
    /// </summary>
    public async override Task UpdateState()
    {
        if (!searcher.AskPermission())
        {
            BattleTurret.ReturnToNormalRotation();
            return;
        }

        VehicleController best = null;
        // Starting at negative infinity lets the first catchable enemy win. The strict comparison
        // keeps the earlier vehicle on a tie, so equal scores of 5 and 5 leave the first one.
        float bestSuitability = float.NegativeInfinity;
        foreach (var vehicle in BattleController.allVehicles.Values)
        {
            if (vehicle == BattleTurret.Owner || VehicleController.AreFriends(BattleTurret.Owner, vehicle) || !BattleTurret.CanCatch(vehicle))
            {
                continue;
            }
            float suitability = BattleTurret.SearchStrategy.GetSuitability(vehicle);
            if (suitability > bestSuitability)
            {
                bestSuitability = suitability;
                best = vehicle;
            }
        }

        // With no catchable enemy the old target is cleared, not kept.
        if (best == null)
        {
            BattleTurret.SetTarget(null);
            BattleTurret.ReturnToNormalRotation();
            return;
        }

        BattleTurret.SetTarget(best);
        StateMachineController.SetState(BattleDroneEnemySearching.BattleTurretStates.AttackId);
    }
}
