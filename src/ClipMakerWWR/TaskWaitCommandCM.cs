/*
 * Does nothing on its own steps and only mirrors the task it waits for, so it is complete whenever
 * that task's IsComplete is true at the moment of the check.
 */
using System.Collections.Generic;
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	/// <summary>
	/// Waits until another action has completed; with no action to wait for it completes at once.
	/// </summary>
	public class TaskWaitCommandCM : TaskBaseCM<ClipMakerBotAI, SituationAI_CM>
	{
		#region Fields

		private ITaskAdapter _waitTask;

		#endregion
		#region Global Properties

		/// <summary>
		/// Only 0 or 100, since the other task's partial progress is not read.
		/// </summary>
		public override byte PercentComplete
		{
			get { return (byte)(IsComplete ? 100 : 0); }
		}

		public override bool IsComplete
		{
			get { return _waitTask == null || _waitTask.IsComplete; }
		}

		#endregion
		#region Ctor

		public TaskWaitCommandCM(ClipMakerBotAI executorArg, ICameraAdapter cameraArg, List<IPointsManager> endManagersArg, ITaskAdapter waitTaskArg)
			: base(executorArg, cameraArg, endManagersArg)
		{
			_waitTask = waitTaskArg;

			// The task is still built with a null wait; the logged error is the only sign of it.
			if (_waitTask == null)
			{
				Debug.LogError("Не задано действие, которое нужно ждать");
			}
		}

		#endregion
		#region Methods

		protected override void ExecutionBase(BotGroupAI.SituationAI situationArg)
		{
		}

		#endregion
	}
}
