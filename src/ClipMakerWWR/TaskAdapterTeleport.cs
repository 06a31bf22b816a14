/*
 * Scene action that builds a TaskTeleportCM for the executor bot. It passes the parent object's
 * position, LookAt and the clear-waypoint squared distance read from BotSettings. Reset defaults
 * LookAt to 2 units along x from the parent.
 */
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskAdapterTeleport : TaskAdapterWWR
	{
		#region Static Fields

		public const string Name = "Телепорт";
		public const string ContextMenuPath = "GameObject/ClipMaker/Действия.WWR/Телепорт";

		#endregion
		
		#region Fields Inspector

		[SerializeField] private Vector3 _lookAt;


		#endregion
		#region Global Properties

		public override string Icon
		{
			get { return "Teleport"; }
		}

		public Vector3 LookAt
		{
			get { return _lookAt; }
			set { _lookAt = value; }
		}


		#endregion
		#region Methods
		
		public override void Reset ()
		{
			base.Reset ();

			_lookAt = gameObject.transform.parent.position;
			_lookAt.x += 2;
		}

		public override void InitializeTask(GameObject unitArg)
		{
			base.InitializeTask(unitArg);

			if (_executor != null)
			{
				_task = new TaskTeleportCM(_executor.BotAI as ClipMakerBotAI, CameraAdapter, EndManagers,
					BotSettings.Instance.clearWaypointSqrDistance, gameObject.transform.parent.position, _lookAt);
			}
		}

		public override string GetName()
		{
			return Name;
		}

		#endregion
	}
}
