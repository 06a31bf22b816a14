/*
 * Switches between states that are registered by integer id and forwards updates to the active
 * one. InitiateStateMachine must run before SetState, which throws when there is no registry or
 * the id is unknown. A switch calls OnExit on the old state with the new one, then OnEnter on the
 * new state with the old one. On the first switch that old state is null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Battle.AI.StateMachines
{
    public class StateMachine : IStateMachine
    {
        private Dictionary<int, IState> _states;
        
        public IState CurrentState { get; private set; }

        public void InitiateStateMachine(Dictionary<int, IState> dictionaryOfPossibleStates)
        {
            _states = dictionaryOfPossibleStates;
        }

        public void SetState(int stateId)
        {
            if (_states == null)
            {
                throw new Exception("Empty states list");
            }

            
            if (!_states.TryGetValue(stateId, out var newState))
            {
                throw new Exception($"Unknown state id ({stateId})");
            }

            if (CurrentState != null)
            {
                // Asking for the current state again only logs an error, so neither OnExit nor
                // OnEnter runs.
                if (CurrentState.Equals(newState))
                {
                    Debug.LogErrorFormat("Trying to change state from {0} to same one ({1})", CurrentState.Name, newState.Name);
                    return;
                }
                CurrentState.OnExit(newState);
            }

            var previousState = CurrentState;
            CurrentState = newState;
            newState.OnEnter(previousState);
        }

        /// <summary>
        /// Does nothing while no state has been set.
        /// </summary>
        public async Task Update()
        {
            if (CurrentState != null)
            {
                await CurrentState.UpdateState();
            }
        }
    }
}
