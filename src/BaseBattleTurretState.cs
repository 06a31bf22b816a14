/*
 * Base for the turret's states. Each state keeps the controller it uses to request transitions and
 * the turret it acts on. It supplies a name that ToString returns, and gets empty enter, exit and
 * update hooks to override.
 */
using Battle.AI.StateMachines;
using System.Threading.Tasks;
using UnityEngine;

public abstract class BaseBattleTurretState : IState
{
    protected IStateMachineController<BattleDroneEnemySearching.BattleTurretStates> StateMachineController;
    protected BattleDroneEnemySearching.IBattleTurret BattleTurret;


    public abstract string Name { get; }


    protected BaseBattleTurretState(IStateMachineController<BattleDroneEnemySearching.BattleTurretStates> stateMachineController, BattleDroneEnemySearching.IBattleTurret battleTurret)
    {
        StateMachineController = stateMachineController;
        BattleTurret = battleTurret;
    }


    public virtual void OnEnter(IState previousState)
    {
    }

    public virtual void OnExit(IState nextState)
    {
    }

    public virtual async Task UpdateState()
    {
        // Task.Delay(0) completes at once, so the default update finishes without doing any work.
        await Task.Delay(0);
    }

    public override string ToString()
    {
        return Name;
    }
}
