using BotGroupAI;
using UnityEngine;

namespace ClipMaker
{
    public interface ITaskAdapter
    {
        string Icon { get; }
        Vector3 Position { get; set; }
        /// <summary>
        /// Exposes the ITaskAI it adapts; Position is settable even though Task is read-only.
        /// </summary>
        ITaskAI Task { get; }
        GameObject Camera { get; }
        bool IsInitTask { get; }
        bool IsComplete { get; }

        // Call this method is very important before
        // start of execution the task
        void InitializeTask(GameObject executorArg);

        string GetName();
        void SetIconVisibility(bool isViewArg);
    }
}
