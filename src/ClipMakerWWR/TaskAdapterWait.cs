/*
 * Scene action that builds a TaskWaitCM for the executor bot with the inspector-set number of
 * seconds. No task is built when the base finds no executor.
 */
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskAdapterWait : TaskAdapterWWR
	{
		#region Static Fields

		public const string Name = "Ждать (сек)";
		public const string ContextMenuPath = "GameObject/ClipMaker/Действия.WWR/Ждать (сек)";
        
		#endregion
		
		#region Fields

		[SerializeField] private float _seconds = default(float);


		#endregion
		#region Global Fields

		public override string Icon
		{
			get { return "WaitSeconds"; }
		}


		#endregion
		#region Methods
		
		public override void InitializeTask(GameObject unitArg)
		{
			base.InitializeTask(unitArg);

			if (_executor != null)
			{
				_task = new TaskWaitCM(_executor.BotAI as ClipMakerBotAI, CameraAdapter, EndManagers, _seconds);
			}
		}

		public override string GetName()
		{
			return Name;
		}

		#endregion
	}
}
