/*
 * Runs the camera movers from one LateUpdate in a fixed order: each velocity-based shift first,
 * then the obstacle mover, so obstacle avoidance sees the shifted positions.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.CameraMoveEffects
{
	public class CameraMoversLateUpdateCaller : MonoBehaviour
	{
		[SerializeField]
		private MonoTransformShiftBasedOnTargetTransformAndVelocity[] _shiftsBasedOnVelocity;

		[SerializeField]
		private ObstacleMoveAlongAxis _obstacleMove;

		#region MonoBehaviour

		private void LateUpdate()
		{
			foreach (var shift in _shiftsBasedOnVelocity)
			{
				shift.CustomLateUpdate();
			}

			_obstacleMove.CustomLateUpdate();
		}

		#endregion
	}
}
