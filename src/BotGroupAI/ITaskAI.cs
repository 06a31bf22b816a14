using System;
using UnityEngine;

namespace BotGroupAI
{
    // Represent sequence of actions that required for performance some Task for a bot group
    public interface ITaskAI
    {
        // Is Execution of the task complete?
        bool IsComplete { get; }

        // Is the task in process or is it completed, but not executed in groups
        bool IsInWork { get; }

        // Percentage of execution completion
        byte PercentComplete { get; }

        // Return the expected time of the task to complete
        long LeadTime();

        // The method control of the task
        void Execution(SituationAI situationArg);

        // If the task can be done set the IsInWork = true
        bool IsCanExecute(SituationAI situationArg);

        // Completing an unfinished task
        void Reset();

        // Subscribe on the task event
        void Subscribe(TaskEvent eventArg, Action<ITaskAI> actionArg);
    }
}
