/*
 * A waiting task: each execution step adds one fixed time step to the elapsed time until the
 * requested number of seconds is reached.
 */
using UnityEngine;

namespace BotGroupAI
{
    public class TaskNothingDefault : UnitTaskAI<IUnitAI, SituationAI>
    {
        private float _secondsWait;
        private float _secondsElapsed;

        /// <param name="secondsArg">Сколько секунд ничего не делать</param>
        public TaskNothingDefault(IUnitAI executorArg, SettingsGroupAI settingsArg, float secondsArg)
            : base(executorArg, settingsArg)
        {
            _secondsElapsed = 0f;
            _secondsWait = secondsArg;
        }

        public override byte PercentComplete
        {
            get
            {
                // A zero wait counts as complete at once but reports 0 percent.
                if (_secondsWait == 0f)
                {
                    return 0;
                }
                // Example: waiting 2 s with 1 s elapsed gives 50. The last step may overshoot
                // slightly, giving a little over 100.
                return (byte)(_secondsElapsed / _secondsWait * 100f);
            }
        }

        public override bool IsComplete
        {
            get
            {
                return _secondsElapsed >= _secondsWait;
            }
        }

        public override void Reset()
        {
            _secondsElapsed = 0f;
        }

        protected override void ExecutionBase(SituationAI situationArg)
        {
            _secondsElapsed += Time.fixedDeltaTime;
        }
    }
}
