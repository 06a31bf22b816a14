/*
 * Generic state machine contract keyed by a struct, IConvertible id such as an enum, with
 * awaitable update and a switch-off call.
 */
using System.Threading.Tasks;

namespace Battle.AI.StateMachines
{
    public interface IStateMachineController<TEnum>
        where TEnum : struct, System.IConvertible
    {
        void SetState(TEnum stateId);

        Task UpdateState();

        void SwitchOff();
    }
}
