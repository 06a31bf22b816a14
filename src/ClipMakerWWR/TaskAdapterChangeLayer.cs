/*
 * Scene action that, once the base resolves an executor vehicle, builds a TaskChangeLayerCM that
 * gives that vehicle the layer chosen in the inspector. With no executor, no task is built; Name
 * and ContextMenuPath label the action.
 */
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskAdapterChangeLayer : TaskAdapterWWR
	{
		#region Static Fields

		public const string Name = "Сменить слой";
        public const string ContextMenuPath = "GameObject/ClipMaker/Действия.WWR/Сменить слой";

		#endregion
		
		#region Inspector Fields

		[SerializeField] private BotLayer _layer;


		#endregion
		#region Global Fields

		public override string Icon
		{
			get { return "System"; }
		}


		#endregion
		#region Methods

		public override void InitializeTask(GameObject unitArg)
		{
			base.InitializeTask(unitArg);

			if (_executor != null)
			{
				_task = new TaskChangeLayerCM(_executor.BotAI as ClipMakerBotAI, CameraAdapter, EndManagers, _layer.GetValue());
			}
		}

		public override string GetName()
		{
			return Name;
		}

		#endregion
	}
}
