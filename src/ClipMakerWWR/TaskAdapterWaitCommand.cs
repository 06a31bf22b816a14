/*
 * Scene action that builds a TaskWaitCommandCM for the executor bot. WaitTaskAdapter looks up the
 * ITaskAdapter on the assigned object each time it is read. An unassigned object, or one without
 * such a component, yields null, and that null is passed to the task as is.
 */
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskAdapterWaitCommand : TaskAdapterWWR
	{
		#region Static Fields

		public const string Name = "Ждать (команда)";
		public const string ContextMenuPath = "GameObject/ClipMaker/Действия.WWR/Ждать (команда)";
        
		#endregion
		
		#region Fields

		[SerializeField] protected GameObject _goTaskWait = null;


		#endregion

		#region Global Fields

		public override string Icon
		{
			get { return "WaitCommand"; }
		}

		public ITaskAdapter WaitTaskAdapter
		{
			get { return _goTaskWait != null ? _goTaskWait.GetComponent<ITaskAdapter>() : null; }
		}


		#endregion
		#region Methods
		
		public override void InitializeTask(GameObject unitArg)
		{
			base.InitializeTask(unitArg);

			if (_executor != null)
			{
				_task = new TaskWaitCommandCM(_executor.BotAI as ClipMakerBotAI, CameraAdapter, EndManagers, WaitTaskAdapter);
			}
		}

		public override string GetName()
		{
			return Name;
		}
		
		#endregion
	}
}
