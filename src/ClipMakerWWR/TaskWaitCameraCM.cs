/*
 * Adds Time.fixedDeltaTime to a counter on each ExecutionBase call and completes once the counter
 * reaches the camera's DurationAnimation, which is read at every check. Reset zeroes the counter.
 */
using System.Collections.Generic;
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	/// <summary>
	/// Waits while the action's camera plays its animation; with no camera there is nothing to wait
	/// for.
	/// </summary>
	public class TaskWaitCameraCM : TaskBaseCM<ClipMakerBotAI, SituationAI_CM>
	{
		#region Fields

		private float _secondsElapsed;

		#endregion
		#region Global Properties

		public override byte PercentComplete
		{
			// Progress is all or nothing: 0 while the animation runs, 100 after it.
			get { return (byte)(IsComplete ? 100 : 0); }
		}

		public override bool IsComplete
		{
			// A null camera completes at once, before any time is counted.
			get { return _camera == null || _secondsElapsed >= _camera.DurationAnimation; }
		}

		#endregion
		#region Ctor

		public TaskWaitCameraCM(ClipMakerBotAI executorArg, ICameraAdapter cameraArg, List<IPointsManager> endManagersArg)
			: base(executorArg, cameraArg, endManagersArg)
		{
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
