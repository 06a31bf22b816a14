/*
 * Scene action that builds a TaskForwardCM to drive the executor bot straight ahead for the
 * inspector-set number of seconds. A duration of 0 gives a task that is complete from the start,
 * and no task is built without an executor.
 */
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskAdapterForward : TaskAdapterWWR
	{
		#region Static Fields

		public const string Name = "Вперед";
		public const string ContextMenuPath = "GameObject/ClipMaker/Действия.WWR/Вперед";
        
		#endregion
		
		#region Inspector Fields

		[SerializeField] private float _seconds = default(float);


		#endregion
		#region Global Fields

		public override string Icon
		{
			get { return "Forward"; }
		}


		#endregion
		#region Methods

		public override void InitializeTask(GameObject unitArg)
		{
			base.InitializeTask(unitArg);

			if (_executor != null)
			{
				_task = new TaskForwardCM(_executor.BotAI as ClipMakerBotAI, CameraAdapter, EndManagers, _seconds);
			}
		}

		public override string GetName()
		{
			return Name;
		}

		#endregion
	}
}
