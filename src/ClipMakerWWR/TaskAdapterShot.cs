/*
 * Scene action that builds a TaskShotCM for the executor bot from the inspector value _timeShot.
 * No task is built when the base finds no executor.
 */
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskAdapterShot : TaskAdapterWWR
	{
		#region Static Fields

		public const string Name = "Выстрелить";
        public const string ContextMenuPath = "GameObject/ClipMaker/Действия.WWR/Выстрелить";
        
		#endregion
		
		#region Inspector Fields

		[SerializeField] private float _timeShot;


		#endregion
		#region Global Fields

		public override string Icon
		{
			get { return "Shot"; }
		}


		#endregion
		#region Methods

		public override void InitializeTask(GameObject unitArg)
		{
			base.InitializeTask(unitArg);

			if (_executor != null)
			{
				_task = new TaskShotCM(_executor.BotAI as ClipMakerBotAI, CameraAdapter, EndManagers, _timeShot);
			}
		}
		
		public override string GetName()
		{
			return Name;
		}

		#endregion
	}
}
