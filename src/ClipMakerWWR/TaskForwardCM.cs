/*
 * Timed task that drives the executor forward. It calls Move(1, 0) on each execution step and adds
 * Time.fixedDeltaTime to the elapsed time, completing once the elapsed time reaches the requested
 * seconds. Starting switches the bot to its normal state, and ending sets its speed to 0.
 */
using System.Collections.Generic;
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskForwardCM : TaskBaseCM<ClipMakerBotAI, SituationAI_CM>
	{
		#region Fields

		private float _secondsElapsed;
		private float _secondsForward;

		#endregion
		#region Global Properties

		public override byte PercentComplete
		{
			get
			{
				if(_secondsForward == 0.0f)
					return 0;
				// E.g. 1.5 of 3 seconds gives 50; a duration of 0 returns 0 instead of dividing by
				// zero.
				return (byte)((_secondsElapsed / _secondsForward) * 100.0f);
			}
		}

		public override bool IsComplete
		{
			get { return _secondsElapsed >= _secondsForward; }
		}

		#endregion
		#region Ctor

		public TaskForwardCM(ClipMakerBotAI executorArg, ICameraAdapter cameraArg, List<IPointsManager> endManagersArg, float secondsArg)
			: base(executorArg, cameraArg, endManagersArg)
		{
			_secondsForward = secondsArg;
		}

        public override void Reset()
        {
            base.Reset();

            _secondsElapsed = 0;
        }
        
		#endregion
		#region Methods
		
        protected override void StartExecution()
        {
            base.StartExecution();
            _executor.SetState(_executor.NormalState, false);
        }
        
		protected override void ExecutionBase(BotGroupAI.SituationAI situationArg)
		{
			_executor.Move(1, 0);
			_secondsElapsed += Time.fixedDeltaTime;
		}

        protected override void EndExecution()
        {
            base.EndExecution();

            _executor.SetSpeed(0);
        }

		#endregion
	}
}
