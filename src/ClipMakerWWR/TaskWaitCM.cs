/*
 * Adds Time.fixedDeltaTime to a counter on each ExecutionBase call and is complete once the
 * counter reaches the wait. Reset zeroes the counter so the task can run again, while the wait
 * length stays as constructed.
 */
using System.Collections.Generic;
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	/// <summary>
	/// Does nothing until the accumulated fixed time reaches the set number of seconds.
	/// </summary>
	public class TaskWaitCM : TaskBaseCM<ClipMakerBotAI, SituationAI_CM>
	{
		#region Fields

		private float _secondsElapsed;
		private float _secondsWait;

		#endregion
		#region Global Properties

		public override byte PercentComplete
		{
			get
			{
				// A zero or negative wait reports 100 without dividing by it.
				if (_secondsWait <= 0.0f)
					return 100;
				// For example, 1.5 of 3 seconds gives 50; past the wait the ratio stays 1, so 100.
				return (byte)(Mathf.Min(_secondsElapsed / _secondsWait, 1.0f) * 100.0f);
			}
		}

		public override bool IsComplete
		{
			get { return _secondsElapsed >= _secondsWait; }
		}

		#endregion
		#region Ctor

		public TaskWaitCM(ClipMakerBotAI executorArg, ICameraAdapter cameraArg, List<IPointsManager> endManagersArg, float secondsArg)
			: base(executorArg, cameraArg, endManagersArg)
		{
			_secondsWait = secondsArg;
		}

		public override void Reset()
		{
			base.Reset();

			_secondsElapsed = 0;
		}

		#endregion
		#region Methods

		protected override void ExecutionBase(BotGroupAI.SituationAI situationArg)
		{
			_secondsElapsed += Time.fixedDeltaTime;
		}

		#endregion
	}
}
