/*
 * Connects the turret to a generic state machine keyed by int. The constructor builds one state
 * object per BattleTurretStates value, hands the table to the machine and keeps the machine.
 * SetState and SwitchOff convert enum values into those int keys, and UpdateState awaits the
 * machine's update. Each state receives this controller so it can request transitions itself.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Battle.AI.StateMachines;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleDroneEnemySearching
{
    public class BattleTurretStatesController : Battle.AI.StateMachines.IStateMachineController<BattleTurretStates>
    {
        readonly Battle.AI.StateMachines.IStateMachine _stateMachine;

        public BattleTurretStatesController(IBattleTurret battleTurret, IStateMachine stateMachine, ObscuredFloat reloadTime, ObscuredFloat targetSearchPeriod, ObscuredFloat waitingTargetPeriod)
        {
            // _stateMachine is still null while the states are built, so SetState cannot be used
            // until the constructor finishes.
            Dictionary<int, IState> stateDictionary = GetPosibleStates(battleTurret, reloadTime, targetSearchPeriod, waitingTargetPeriod);

            stateMachine.InitiateStateMachine(stateDictionary);
            _stateMachine = stateMachine;
        }

        public void SetState(BattleTurretStates stateId)
        {
            _stateMachine.SetState((int)stateId);
        }

        public async Task UpdateState()
        {
            await _stateMachine.Update();
        }

        public void SwitchOff()
        {
            SetState(BattleTurretStates.OfflineId);
        }


        /// <summary>
        /// Keys are the enum values cast to int, matching the cast in SetState. All six states
        /// share one turret, and the reload time feeds both the attack and clone states.
        /// </summary>
        public Dictionary<int, IState> GetPosibleStates(IBattleTurret battleTurret, ObscuredFloat reloadTime, ObscuredFloat targetSearchPeriod, ObscuredFloat waitingTargetPeriod)
        {
            return new Dictionary<int, IState>
            {
                { (int)BattleTurretStates.AppearingId, new BattleTurret_Appearing(this, battleTurret)},
                { (int)BattleTurretStates.SearchingId, new BattleTurret_Searching(this, battleTurret, targetSearchPeriod) },
                { (int)BattleTurretStates.AttackId, new BattleTurret_Attack(this, battleTurret, reloadTime) },
                { (int)BattleTurretStates.WaitingTargetId, new BattleTurret_WaitTarget(this, battleTurret, waitingTargetPeriod) },
                { (int)BattleTurretStates.CloneRegularId, new BattleTurret_CloneRegular(this, battleTurret, reloadTime)},
                { (int)BattleTurretStates.OfflineId, new BattleTurret_Offline(this, battleTurret)}
            };
        }
    }
}
