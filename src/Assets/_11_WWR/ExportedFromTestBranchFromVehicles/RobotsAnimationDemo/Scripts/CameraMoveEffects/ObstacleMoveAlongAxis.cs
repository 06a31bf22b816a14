/*
 * Keeps this object on the line between two axis points while pulling it short of obstacles. Each
 * CustomLateUpdate sphere-casts from the forward point toward a spot just ahead of the standard
 * point. With no hit, or a hit on a collider tagged IgnoreCameraCollision, the target is that
 * spot. Otherwise the target is the hit projected onto the cast line and pulled back to 95% of
 * that distance. The object is then moved to the target. Both axis transforms must be set first,
 * in the inspector or through SetAxisTransforms.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.CameraMoveEffects
{
	public class ObstacleMoveAlongAxis : MonoBehaviour
	{
		private const float DISTANCE_FROM_WALL = 0.95f;
		/// <summary>
		/// With a smooth time of zero, SmoothDamp places the object at the target practically
		/// within one call.
		/// </summary>
		private const float SMOOTH_TIME = 0f;
		private const float FIND_CAPSULE_RADIUS = 0.30f;
		private const float FORWARD_POINT_SHIFT_FOR_OBSTACLE_FINDING = 0.5f;

		public Transform _standartPointOnAxis;
		public Transform _forwardPointOnAxis;
		private Vector3 _aspirationPoint;

		[SerializeField]
		private LayerMask _hitMask;

		private Vector3 _velocity = Vector3.zero;

		public void SetAxisTransforms(Transform standartPointOnAxis, Transform forwardPointOnAxis)
		{
			_standartPointOnAxis = standartPointOnAxis;
			_forwardPointOnAxis = forwardPointOnAxis;
		}

		public void CustomLateUpdate()
		{
			_aspirationPoint = FindAspirationPoint();
			MoveToAspirationPoint();
		}

		/// <summary>
		/// Find new point for object with script
		/// </summary>
		private Vector3 FindAspirationPoint()
		{
			var originPoint = _forwardPointOnAxis.position;
			// The cast ends half a unit in front of the standard point along its forward
			// direction.
			var destinationPoint = _standartPointOnAxis.position + _standartPointOnAxis.forward * FORWARD_POINT_SHIFT_FOR_OBSTACLE_FINDING;
			var rayNormal = destinationPoint - originPoint;

			RaycastHit hit;
			// The cast length is exactly the origin-to-destination distance, so only obstacles
			// between the two points count.
			var isHit = Physics.SphereCast(originPoint, FIND_CAPSULE_RADIUS, rayNormal.normalized, out hit, rayNormal.magnitude, _hitMask);

			var aspirationPoint = destinationPoint;
			if (isHit)
			{
				if (hit.collider.CompareTag("IgnoreCameraCollision"))
				{
					return aspirationPoint;
				}

				var pointForHit = hit.point - originPoint;
				// Projects the hit onto the cast line and scales it by 0.95; e.g. origin at 0,
				// rayNormal (0,0,4), hit (0.1,0,2): dot 8/16 = 0.5, times 0.95 = 0.475, so the
				// target is (0,0,1.9).
				aspirationPoint = originPoint + rayNormal * (Vector3.Dot(rayNormal, pointForHit) / Vector3.Dot(rayNormal, rayNormal) * DISTANCE_FROM_WALL);
			}

			return aspirationPoint;
		}

		private void MoveToAspirationPoint()
		{
			transform.position = Vector3.SmoothDamp(transform.position, _aspirationPoint, ref _velocity, SMOOTH_TIME);
		}
	}
}
