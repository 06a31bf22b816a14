/*
 * Scene action that builds a TaskRotateRobotCM, which turns both the legs and the upper part of
 * the executor robot toward LookAt. Reset defaults the target to 2 units along x from the parent's
 * position.
 */
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskAdapterRotateRobot : TaskAdapterWWR
	{
		#region Static Fields

		public const string Name = "Развернуться";
        public const string ContextMenuPath = "GameObject/ClipMaker/Действия.WWR/Развернуться";
        
		#endregion
		#region Inspector Fields
		
		[SerializeField] private Vector3 _lookAt = Vector3.zero;
		[SerializeField] private bool _isRightSideRotation = false;


		#endregion
		#region Global Properties

		public override string Icon
		{
			get { return "RotateTank"; }
		}

		public Vector3 LookAt
		{
			get { return _lookAt; }
			set { _lookAt = value; }
		}


		#endregion
		#region Methods

		public override void Reset()
		{
			base.Reset();

			// E.g. a parent at (1,0,1) gives a default target of (3,0,1).
			_lookAt = gameObject.transform.parent.position;
			_lookAt.x += 2;
		}

		public override void InitializeTask(GameObject unitArg)
		{
			base.InitializeTask(unitArg);

			if (_executor != null)
			{
				_task = new TaskRotateRobotCM(_executor.BotAI as ClipMakerBotAI, CameraAdapter, EndManagers, _lookAt, _isRightSideRotation);
			}
		}

		public override string GetName()
		{
			return Name;
		}

		#endregion
	}
}
