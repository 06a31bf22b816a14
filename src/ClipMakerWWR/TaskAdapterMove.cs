/*
 * Scene action that builds a TaskMoveCM sending the executor bot to the position of this object's
 * parent transform, so the object needs a parent when the task is initialized.
 */
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskAdapterMove : TaskAdapterWWR
	{
		#region Static Fields

		public const string Name = "Двигаться";
        public const string ContextMenuPath = "GameObject/ClipMaker/Действия.WWR/Двигаться";

		#endregion
		
		#region Fields

		private BotAI _botAI = null;
		/// <summary>
		/// Arrival radius passed to TaskMoveCM: with 2, the task completes once the bot is under 2
		/// units from the target.
		/// </summary>
		private float _clearWaypointDistance = 2.0f; 


		#endregion
		#region Global Fields

		public override string Icon
		{
			get { return "Move"; }
		}

        
		#endregion
		#region Methods
		
		public override void InitializeTask(GameObject unitArg)
		{
			base.InitializeTask(unitArg);

			if (_executor != null)
			{
				_task = new TaskMoveCM(_executor.BotAI as ClipMakerBotAI, CameraAdapter, EndManagers, _clearWaypointDistance, gameObject.transform.parent.position);
			}
		}

		public override string GetName()
		{
			return Name;
		}

		#endregion
	}
}
