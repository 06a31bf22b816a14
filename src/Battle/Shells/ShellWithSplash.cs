/*
 * Splash shell that flies along a precomputed arc and damages every hostile vehicle within a
 * radius of the impact point. Activate builds the arc from the muzzle to the aimed target, or to a
 * point 100 units ahead, and samples it into evenly spaced fractions. When the shot is aimed, it
 * then raises and lowers the arc until raycasts between the samples meet no barrier. Each physics
 * step, CalculateDeltaPosForCurrentFrame turns speed into a fraction of the planned horizontal
 * distance and returns the movement between two points of the arc. On impact, FindAndDamageTargets
 * hurts the vehicles around the hit, and PlayEffect scales the effect to the damage radius.
 */
using System.Collections.Generic;
using UnityEngine;

using Battle.ColliderMarker;

namespace Battle.Shells
{
	public class ShellWithSplash : Shell
	{
		protected const float DEFAULT_PLANED_DISTANCE_TO_TARGET = 100f;
		protected const float DEFAULT_TRAJECTORY_Y_CURVE_HEIGHT_PERCENT = 0.4f;

		private const int STEPS_IN_TRAJECTORY_CALCULATING_UP = 7;
		private const int STEPS_IN_TRAJECTORY_CALCULATING_DOWN = 5;
		private const float TRAJECTORY_CALCULATING_UP_MAX_FACTOR = 3f;
		private const float TRAJECTORY_CALCULATING_DOWN_MIN_FACTOR = 0f;
		/// <summary>
		/// Raise factors step by (3-1)/7 ≈ 0.286, so the tried heights run from 0.4*1.286 ≈ 0.51 up
		/// to 0.4*3 = 1.2.
		/// </summary>
		protected const float TRAJECTORY_CALCULATING_UP_STEP_LENGH = (TRAJECTORY_CALCULATING_UP_MAX_FACTOR - 1f) / STEPS_IN_TRAJECTORY_CALCULATING_UP;
		/// <summary>
		/// Lower factors step by -0.2, so the tried heights are 0.32, 0.24, 0.16, 0.08 and finally
		/// 0.
		/// </summary>
		protected const float TRAJECTORY_CALCULATING_DOWN_STEP_LENGH = -(1f - TRAJECTORY_CALCULATING_DOWN_MIN_FACTOR) / STEPS_IN_TRAJECTORY_CALCULATING_DOWN;

		[Header("Вертикальная траектория полета снаряда")]
		[Tooltip("Рекомендуемый интервал по Y = [0; 1]")]
		[SerializeField]
		protected AnimationCurve curve;

		/// <summary>
		/// Fractions of the arc, from 0 to 1, at which barrier raycasts start and end; Activate
		/// replaces whatever is serialized here.
		/// </summary>
		[SerializeField]
		private float[] _importantForCheckPoints;

		protected float flightDistanceXZ = 0; //Сколько прошла снаряда с момента выстрела
		protected float planedDistanceToTargetXZ; //Расстояния от точки выстрела до цели

		protected GrenadeCurve calculatedCurve;
		protected bool haveTarget;  // имеет ли перед собой прицельную цель

		/// <summary>
		/// Lower and upper bounds on the number of raycast segments per barrier check.
		/// </summary>
		protected int MIN_CHECKS = 5;
		protected int MAX_CHECKS = 50;

		[Header("Параметры для этого типа снаряда")]
		[SerializeField] protected float DamageRadius = 1f;
		
		[Header("Радиус взрыва под который подгонялся эффект")]
		[SerializeField] protected float DamageRadiusForOneEffectScale = 1f;

		protected override VehicleController FindAndDamageTargets(RaycastHit hit)
		{
			// Sphere query at the impact point, not at the shell, limited to the common vehicle
			// layer mask.
			Collider[] vehiclesCollidersAround = Physics.OverlapSphere(hit.point, DamageRadius, BattleController.CommonVehicleMask);

			VehicleController ownerVehicleController;
			BattleController.allVehicles.TryGetValue(ownerId, out ownerVehicleController);

			int damage = 0;
			List<VehicleController> vehiclesAround = new List<VehicleController>();
			foreach (Collider col in vehiclesCollidersAround) {
				VehicleController vehicleController = col.GetComponentInParent<VehicleController>();
				// A vehicle has several colliders, so Contains keeps it from being damaged twice.
				// The owner itself and friends of the owner are skipped, and so is every target
				// when the owner is not found in allVehicles.
				if (vehicleController != null && vehicleController != ownerVehicleController && !vehiclesAround.Contains(vehicleController) && ownerVehicleController != null && !VehicleController.AreFriends(ownerVehicleController, vehicleController)) {
					vehiclesAround.Add(vehicleController);
					// Set to the current victim's distance just before InflictDamage, truncated to
					// whole units.
					this.AoeDistance = (int)Vector3.Distance (gameObject.transform.position, vehicleController.transform.position);

					// Only the owner's local instance applies damage; other instances still count
					// the victim but add 0.
					damage += ownerVehicleController.IsMine ? InflictDamage (vehicleController, hit) : 0;
				}
			}
			if (vehiclesAround.Count > 0) {
				// Integer average, e.g. 90 damage over 4 vehicles reports 22.
				Dispatcher.Send (EventId.AoeAverageDamagePerHit, new EventInfo_II (ownerId, damage / vehiclesAround.Count), Dispatcher.EventTargetType.Local);
			} else {
				Dispatcher.Send (EventId.TankShotMissed, new EventInfo_II (ownerId, (int)shellType), Dispatcher.EventTargetType.Local);
			}

			// Always null, even when vehicles were hit.
			return null;
		}
		public override void Activate(VehicleController owner, int damage, int hitMask, int victimId = -1, GunShellInfo.ShellType shellType = GunShellInfo.ShellType.None)
		{
			// A shell activated without a type counts as a radius shell.
			shellType = (shellType == GunShellInfo.ShellType.None) ? GunShellInfo.ShellType.Radius : shellType;

			base.Activate (owner, damage, hitMask, victimId, shellType);

			haveTarget = (owner != null && owner.TargetAimed);
			Vector3 posStart = transform.position;
			Vector3 posEnd = (haveTarget ? owner.Target.transform.position : transform.position + transform.forward * DEFAULT_PLANED_DISTANCE_TO_TARGET);
			// Distance in the XZ plane only, so a target above or below does not lengthen the
			// planned flight.
			planedDistanceToTargetXZ = Vector3.Distance(new Vector3(posStart.x,0,posStart.z), new Vector3(posEnd.x, 0, posEnd.z));
			flightDistanceXZ = 0;

			calculatedCurve = new GrenadeCurve(posStart, posEnd, curve, DEFAULT_TRAJECTORY_Y_CURVE_HEIGHT_PERCENT);

			// The check points depend on planedDistanceToTargetXZ and speed, and the barrier check
			// reads them, so this order must hold.
			RecalculateImportantForCheckPoints();
			CheckBarriersAndCorrectTrajectory();
		}

		/// <summary>
		/// Unaimed shots keep the default arc. Higher arcs are tried first, then lower ones, and
		/// the first clear arc stays set. If none is clear, the last one tried, with height 0,
		/// stays.
		/// </summary>
		private void CheckBarriersAndCorrectTrajectory() // проверка на наличие препятсвий и корректировка траектории
		{
			if (haveTarget) // если снаряд нацелен на цель, проверяем возможно ли долететь с текущей траекторией
			{
				if (!CheckCurrentTrajectroyOnBariers()) // если препятсвие
				{
					// проверяем возможность полета по траекториям выше препятсвия
					for (int i = 1; i <= STEPS_IN_TRAJECTORY_CALCULATING_UP; i++)
					{
						calculatedCurve.SetTrajectoryYCurveHeightPercent(DEFAULT_TRAJECTORY_Y_CURVE_HEIGHT_PERCENT * (1 + TRAJECTORY_CALCULATING_UP_STEP_LENGH * i));
						if (CheckCurrentTrajectroyOnBariers()) // если при изменении траектории для полета снаряда препятсвий больше нет
							return; // то выходим из проверки
					}

					// проверяем возможность полета по траекториям ниже препятсвия
					for (int i = 1; i <= STEPS_IN_TRAJECTORY_CALCULATING_DOWN; i++)
					{
						calculatedCurve.SetTrajectoryYCurveHeightPercent(DEFAULT_TRAJECTORY_Y_CURVE_HEIGHT_PERCENT * (1 + TRAJECTORY_CALCULATING_DOWN_STEP_LENGH * i));
						if (CheckCurrentTrajectroyOnBariers()) // если при изменении траектории для полета снаряда препятсвий больше нет
							return; // то выходим из проверки
					}
				}
			}
		}

		/// <summary>
		/// Casts a ray along each chord between consecutive check points. A hit on an object whose
		/// parent holds a VehicleController ends the check as clear, since the shell would reach
		/// that vehicle first. A hit whose parent has a CrashTriggerBase below it is ignored. Any
		/// other hit, including a collider with no parent, is a barrier.
		/// </summary>
		private bool CheckCurrentTrajectroyOnBariers()// проверка текущей траектории полета снаряда на препятсвия
		{
			for (int i = 0; i < _importantForCheckPoints.Length - 1; i++)
			{
				bool raycastCollideWithBariers = false;
				var currPointPercent = _importantForCheckPoints[i];
				var nextPointPercent = _importantForCheckPoints[i + 1];

				Vector3 currentTrajectoryPos = calculatedCurve.CalculatePos(currPointPercent);
				Vector3 nextTrajectoryPos = calculatedCurve.CalculatePos(nextPointPercent);

				Vector3 deltaPos = nextTrajectoryPos - currentTrajectoryPos;

				Ray ray = new Ray (currentTrajectoryPos, deltaPos.normalized);
				RaycastHit hit;

				if (Physics.Raycast(ray, out hit, deltaPos.magnitude, hitMask))
				{
					CrashTriggerBase crashTriggerForBariers = null;
					if (hit.collider.transform.parent != null)
					{
						if (hit.collider.transform.parent.GetComponent<VehicleController>()) //если по пути встречен танк, не проверяем дальше
						{
							Debug.DrawLine(currentTrajectoryPos, nextTrajectoryPos, Color.green, 5f);
							return true;
						}

						crashTriggerForBariers = hit.collider.transform.parent.GetComponentInChildren<CrashTriggerBase>();
					}
					
					if (crashTriggerForBariers == null) // если по пути встречен обычный коллайдер без триггера
					{
						raycastCollideWithBariers = true;
					}

				}

				Debug.DrawLine(currentTrajectoryPos, nextTrajectoryPos, raycastCollideWithBariers ? Color.red : Color.green, 5f);
				if (raycastCollideWithBariers) return false; // если препятсвия есть, выходим из проверки			
			}

			return true; // если препятсвий не встречено
		}
		protected override Vector3 CalculateDeltaPosForCurrentFrame() 
		{
			float deltaDistanceForCurrentFrame = this.speed * Time.fixedDeltaTime;
			// Example: speed 20 and fixedDeltaTime 0.02 give 0.4 units, which over a planned 100
			// units is 0.004 of the arc per step.
			float deltaPercentForCurrentFrame = deltaDistanceForCurrentFrame / planedDistanceToTargetXZ;
			float percentForCurrentFrame = (flightDistanceXZ + deltaDistanceForCurrentFrame) / planedDistanceToTargetXZ;

			// The delta is taken between the new fraction and the previous one, so each step
			// follows the arc's local slope; it relies on Activate having set the planned
			// distance.
			var deltaPos = calculatedCurve.CalculatePos (percentForCurrentFrame) - calculatedCurve.CalculatePos(percentForCurrentFrame - deltaPercentForCurrentFrame);
			Debug.DrawLine (transform.position, transform.position + deltaPos, Color.yellow, 5f);

			flightDistanceXZ += deltaDistanceForCurrentFrame;

			return deltaPos;
		}

		private void RecalculateImportantForCheckPoints()
		{
			// Example: 100 units at speed 40 take 2.5 s, which gives 125 segments, clamped to 50.
			// The step is then 1/50 = 0.02, and the post-increment makes 51 points from 0 to 1.
			var travelTime = planedDistanceToTargetXZ / speed;
			var perSecond = 50;
			var checkCount = Mathf.Clamp( (int) (travelTime * perSecond), MIN_CHECKS, MAX_CHECKS);
			// The step uses the count before the increment, so the array gets one extra point and
			// its last entry lands on 1.
			var percentDistance = 1f / checkCount++;

			_importantForCheckPoints = new float[checkCount];
			for (int i = 0; i < checkCount; i++)
			{
				_importantForCheckPoints[i] = percentDistance * i;
			}
		}

		/// <summary>
		/// Shows the damage radius as a translucent red sphere when the shell is selected in the
		/// editor.
		/// </summary>
		private void OnDrawGizmosSelected()
		{
			Gizmos.color = new Color(1, 0, 0, 0.2f);
			Gizmos.DrawSphere(transform.position, DamageRadius);
		}

		private float CalculateEffectScale()
		{
			// Example: a radius of 3 with an effect tuned for 1.5 gives a scale of 2.
			return DamageRadius / DamageRadiusForOneEffectScale;
		}

        protected override void RotateShell(VehicleController victim, Vector3 deltaPos)
        {
            // Faces the direction of this step's movement; the victim is ignored.
            transform.LookAt(transform.position + deltaPos);
        }

        protected override GameObject PlayEffect(bool hitsVehicle, ColliderMark.MaterialType materialType, Vector3 position, Quaternion rotation, VehicleController victim)
        {
			var shellHitGO = base.PlayEffect(hitsVehicle, materialType, position, rotation, victim);

			// Overrides the effect's scale so its size matches DamageRadius.
			shellHitGO.transform.localScale = Vector3.one * CalculateEffectScale();

			return shellHitGO;
        }
    }
}
