/*
 * Presses the executor bot's fire button when execution starts and releases it when execution
 * ends. In between, each ExecutionBase call adds Time.fixedDeltaTime to a counter. The task is
 * complete once the counter reaches the shot time, and Reset zeroes the counter so the task can
 * run again.
 */
using System.Collections.Generic;
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	/// <summary>
	/// Holds the bot's fire button for the set time and releases it at the end.
	/// </summary>
	public class TaskShotCM : TaskBaseCM<ClipMakerBotAI, SituationAI_CM>
	{
		#region Fields

		private float _secondsElapsed;
		private float _timeShot;

		#endregion
		#region Global Properties

		public override byte PercentComplete
		{
			get
			{
				// A zero or negative shot time counts as done, which also keeps the division below
				// from dividing by zero.
				if (_timeShot <= 0.0f)
					return 100;
				// For example, 0.5 of 2 seconds gives 25; the ratio is capped at 1 so the byte
				// stops at 100.
				return (byte)(Mathf.Min(_secondsElapsed / _timeShot, 1.0f) * 100.0f);
			}
		}

		public override bool IsComplete
		{
			get { return _secondsElapsed >= _timeShot; }
		}

		#endregion
		#region Ctor

		public TaskShotCM(ClipMakerBotAI executorArg, ICameraAdapter cameraArg, List<IPointsManager> endManagersArg, float timeShotArg)
			: base(executorArg, cameraArg, endManagersArg)
		{
			_timeShot = timeShotArg;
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

			_executor.SetFire(true);
		}

		protected override void ExecutionBase(BotGroupAI.SituationAI situationArg)
		{
			_secondsElapsed += Time.fixedDeltaTime;
		}

		protected override void EndExecution()
		{
			base.EndExecution();

			_executor.SetFire(false);
		}

		#endregion
	}
}
