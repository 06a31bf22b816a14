/*
 * Contract for a state machine that is initialised with states keyed by integer id, switched by id
 * through SetState, and updated asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Battle.AI.StateMachines
{
    public interface IStateMachine
    {
        IState CurrentState { get; }

        void InitiateStateMachine(Dictionary<int, IState> dictionaryOfPossibleStates);

        void SetState(int stateId);

        Task Update();
    }
}
