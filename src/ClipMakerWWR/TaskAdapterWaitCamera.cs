/*
 * Scene action that builds a TaskWaitCameraCM for the executor bot with only the camera adapter
 * and end managers. It takes no settings of its own.
 */
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskAdapterWaitCamera : TaskAdapterWWR
	{
		#region Static Fields

		public const string Name = "Ждать (камера)";
        public const string ContextMenuPath = "GameObject/ClipMaker/Действия.WWR/Ждать (камера)";
        
		#endregion
		#region Global Fields

		public override string Icon
		{
			get { return "WaitCamera"; }
		}


		#endregion
		#region Methods
		
        public override void InitializeTask(GameObject unitArg)
        {
			base.InitializeTask(unitArg);

			if (_executor != null)
			{
	            _task = new TaskWaitCameraCM(_executor.BotAI as ClipMakerBotAI, CameraAdapter, EndManagers);
			}
        }
        
        public override string GetName()
        {
            return Name;
        }

		#endregion
	}
}
