/*
 * Contract for an AI state with a name, enter and exit hooks that receive the neighbouring state,
 * and an awaitable update.
 */
using System.Threading.Tasks;

namespace Battle.AI.StateMachines
{
    public interface IState
    {
        string Name { get; }

        void OnEnter(IState prevState);

        void OnExit(IState nextState);

        Task UpdateState();
    }
}
