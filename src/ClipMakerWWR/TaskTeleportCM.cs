using System.Collections.Generic;
using ClipMaker;
using UnityEngine;

namespace ClipMakerWWR
{
	/// <summary>
	/// Puts the bot at the point, facing the look-at point on the horizontal plane; complete once it
	/// stands within the waypoint distance of the point.
	/// </summary>
	public class TaskTeleportCM : TaskBaseCM<ClipMakerBotAI, SituationAI_CM>
	{
		#region Fields

		private float _sqrDistance;
		private Vector3 _point;
		private Vector3 _lookAt;

		#endregion
		#region Global Properties

		public override byte PercentComplete
		{
			get { return (byte)(IsComplete ? 100 : 0); }
		}

		public override bool IsComplete
		{
			get { return Vector3.SqrMagnitude(_executor.Position - _point) <= _sqrDistance; }
		}

		#endregion
		#region Ctor

		/// <param name="sqrDistanceArg">Squared distance to the point at which the bot counts as there</param>
		public TaskTeleportCM(ClipMakerBotAI executorArg, ICameraAdapter cameraArg, List<IPointsManager> endManagersArg,
				float sqrDistanceArg, Vector3 pointArg, Vector3 lookAtArg)
			: base(executorArg, cameraArg, endManagersArg)
		{
			_sqrDistance = sqrDistanceArg;
			_point = pointArg;
			_lookAt = lookAtArg;
		}

		#endregion
		#region Methods

		protected override void ExecutionBase(BotGroupAI.SituationAI situationArg)
		{
			VehicleController vehicle = _executor.ThisVehicle;
			Vector3 direction = _lookAt - _point;
			direction.y = 0.0f;

			_executor.Stop();
			vehicle.transform.position = _point;
			if (direction != Vector3.zero)
			{
				vehicle.transform.rotation = Quaternion.LookRotation(direction);
				RobotBotController robot = vehicle as RobotBotController;
				if (robot != null)
				{
					robot.FastRotate(direction);
				}
			}
		}

		#endregion
	}
}
