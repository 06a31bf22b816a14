/*
 * Enum of task events, start and end of execution, that ITaskAI.Subscribe takes to choose which
 * event a callback listens to.
 */
namespace BotGroupAI
{
    public enum TaskEvent
    {
        StartExecution,
        EndExecution
    }
}
