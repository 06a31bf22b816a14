/*
 * Scene action that builds a TaskRotateBodyCM to turn the executor robot's upper part toward
 * LookAt, passing the inspector side flag through unchanged. Reset places the default target 2
 * units along x from the parent's position, so a fresh component aims at a nearby point.
 */
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	public class TaskAdapterRotateBody : TaskAdapterWWR
	{
		#region Static Fields

		public const string Name = "Развернуть тело";
		public const string ContextMenuPath = "GameObject/ClipMaker/Действия.WWR/Развернуть тело";

		#endregion

		#region Inspector Field

		[SerializeField] private Vector3 _lookAt = Vector3.zero;
		[SerializeField] private bool _rightSideRotation = false;


		#endregion
		#region Global Properties
		
		public override string Icon
		{
			get { return "RotateTower"; }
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
				_task = new TaskRotateBodyCM(_executor.BotAI as ClipMakerBotAI, CameraAdapter, EndManagers, _lookAt, _rightSideRotation);
			}
		}

		public override string GetName()
		{
			return Name;
		}
		
		#endregion
	}
}
