/*
 * Sways this transform in local space, and optionally rotates PointForRotation, as the target
 * vehicle moves. FixedUpdate runs only while the vehicle is available. It turns the vehicle's
 * control axes into an impulse in [0,1] and pushes it into a velocity history. It then pushes into
 * a delay buffer a shift in [-1,1]: the length of the target direction projected onto the
 * camera-root direction, times the history sum divided by the largest sum seen so far, negated
 * when the two directions point apart. CustomLateUpdate, called by CameraMoversLateUpdateCaller,
 * reads the oldest delayed shift and scales it by the global battle coefficient. It maps that
 * value into _moveFrame along _shiftDirect and into RotationFrame, and moves the transform there
 * with SmoothDamp. The buffers come from Awake, so neither update may run before it.
 */
using UnityEngine;

public sealed class MonoTransformShiftBasedOnTargetTransformAndVelocity : MonoBehaviour
{
	#region Settings params

	[Header("Точка для вычисления плоскости экрана (RootBatteleCamera)")]
	[SerializeField]
	private Transform _robotCameraMainRoot;

	[Header("Объект на перемещение которого реагировать")]
	[SerializeField]
	private Transform _target;

	[Header("Rigidbody объекта, скорость которого будет влиять на интенсивность сдвига")]
	[Tooltip("Обычно тот же объект, что и Target")]
	[SerializeField]
	private Rigidbody _targetRb;

	[SerializeField]
	private VehicleController _targetVehicle;

	[Header("Направление сдвига")]
	public Vector3 _shiftDirect;

	[Header("Направление вектора, который будем брать у цели")]
	[SerializeField]
	private TransformAndDirectionFunctions.Direct _directOrigin;

	[Header("Направление вектора, на который будет производиться проекция")]
	[SerializeField]
	private TransformAndDirectionFunctions.Direct _directForNormal;

	[Header("Размер стека для значений сдвига")]
	[Tooltip("Влияет на задержку между передвижением цели и реакцией на это перемещение")]
	[SerializeField]
	private int _stackShift = 4;

	[Header("Размер стека для значений скорости")]
	[SerializeField]
	private int _stackVelocityHistory = 25;

	[Header("Интервал подвижности камеры")]
	public Vector2 _moveFrame;

	[Header("Скорость сдвига")]
	[SerializeField]
	private float _maxStepInValuesStack = float.PositiveInfinity;

	[SerializeField]
	private float _smoothTime = 0.2f;

	[Space(25)]
	[SerializeField]
	private TransformAndDirectionFunctions.Direct _rotationDirect;

	public Transform PointForRotation;
	public Vector2 RotationFrame;

	#endregion

	private float _modifiedShiftCoeff;

	private IMemoryArray<float, float> _shiftsWithDelay;
	private IMemoryArray<float, float> _velocityHistory;

	[SerializeField]
	private float _maxVelocityHistorySumm;

	private Vector3 _refForPos;

	#region MonoBehaviour

	private void Awake()
	{
		Initialization();
	}

	public void CustomLateUpdate()
	{
		ApplyParametr(_shiftsWithDelay.GetOldestElement() * BattleSettings.Instance.CoeffForBattleCameraShifts);
	}

	#endregion

	private void ApplyParametr(float parametr)
	{
		// Positive values scale _moveFrame.y, negative values scale _moveFrame.x by their
		// magnitude; e.g. -0.5 with _moveFrame (0.4, 1) gives 0.2 along _shiftDirect.
		var actualValue = 0f;
		if (parametr > 0)
		{
			actualValue += _moveFrame.y * parametr;
		}
		else
		{
			actualValue += _moveFrame.x * -parametr;
		}

		// _refForPos keeps SmoothDamp's velocity between calls.
		transform.localPosition = Vector3.SmoothDamp(transform.localPosition, actualValue * _shiftDirect, ref _refForPos, _smoothTime);

		if (!PointForRotation)
		{
			return;
		}

		var rotationValue = 0f;
		if (parametr > 0)
		{
			rotationValue += RotationFrame.y * parametr;
		}
		else
		{
			rotationValue += RotationFrame.x * -parametr;
		}

		// For up the negated value becomes local X (pitch); for right it becomes local Y (yaw);
		// other directions leave the rotation unchanged.
		if (_rotationDirect == TransformAndDirectionFunctions.Direct.up)
		{
			var oldEulers = PointForRotation.localEulerAngles;
			PointForRotation.localEulerAngles = new Vector3(-rotationValue, oldEulers.y, oldEulers.z);
		}
		else if (_rotationDirect == TransformAndDirectionFunctions.Direct.right)
		{
			var oldEulers = PointForRotation.localEulerAngles;
			PointForRotation.localEulerAngles = new Vector3(oldEulers.x, rotationValue, oldEulers.z);
		}
	}

	private void FixedUpdate()
	{
		// While skipped, both buffers keep their last values, so CustomLateUpdate keeps applying
		// the last delayed shift.
		if (!_targetVehicle || !_targetVehicle.IsAvailable)
		{
			return;
		}

		ShiftsUpdate();
	}

	private void Initialization()
	{
		_shiftsWithDelay = new MemoryArrayFloat(_stackShift);
		_velocityHistory = new MemoryArrayFloat(_stackVelocityHistory);
		// Example: a history size of 25 gives a maximum of 12.5 and a coefficient of 0.08.
		MaxVelocityHistorySumm = 0.5f * _stackVelocityHistory;
	}

	private float MaxVelocityHistorySumm
	{
		get
		{
			return _maxVelocityHistorySumm;
		}
		set
		{
			_maxVelocityHistorySumm = value;
			// The setter keeps the coefficient equal to 1 divided by the maximum.
			_modifiedShiftCoeff = 1f / _maxVelocityHistorySumm;
		}
	}

	private void ShiftsUpdate()
	{
		var upDownAxisCoeff = Mathf.Abs(_targetVehicle.YAxisControl); //Forward
		var leftRightAxisCoeff = Mathf.Abs(_targetVehicle.XAxisControl); //Side

		var actualImpulse = 0f;

		// The 0.01 threshold keeps the ratio from dividing by a near-zero sum.
		if (leftRightAxisCoeff + upDownAxisCoeff > 0.01f)
		{
			// Weights the chosen axis by its share of total input; e.g. X 0.6, Y 0.8: right gives
			// 0.6·0.6/1.4 ≈ 0.26, otherwise 0.8·0.8/1.4 ≈ 0.46.
			actualImpulse = _directForNormal == TransformAndDirectionFunctions.Direct.right
								? leftRightAxisCoeff * (leftRightAxisCoeff / (leftRightAxisCoeff + upDownAxisCoeff))
								: upDownAxisCoeff * (upDownAxisCoeff / (upDownAxisCoeff + leftRightAxisCoeff));
		}

		if (!_targetVehicle.LegMoveSystemIsOn)
		{
			actualImpulse = 0;
		}

		_velocityHistory.AddNew(Mathf.Clamp01(actualImpulse));

		// The maximum only grows, so the sum divided by the maximum stays at or below 1.
		if (MaxVelocityHistorySumm < _velocityHistory.GetSumm())
		{
			MaxVelocityHistorySumm = _velocityHistory.GetSumm();
		}

		var origin = TransformAndDirectionFunctions.GetCustomDirectForTransform(_target, _directOrigin);
		var normal = TransformAndDirectionFunctions.GetCustomDirectForTransform(_robotCameraMainRoot, _directForNormal);

		var projectionLenght = Vector3.Project(origin, normal).magnitude;
		var shift = projectionLenght * _modifiedShiftCoeff * _velocityHistory.GetSumm();


		// Projection length is never negative, so the sign comes from whether the directions are
		// more than 90° apart.
		if (Vector3.Angle(origin, normal) > 90)
		{
			shift *= -1;
		}

		shift = Mathf.Clamp(shift, -1f, 1f);

		_shiftsWithDelay.AddNew(shift);
	}

	private void OnValidate()
	{
		// && binds tighter than ||: the target resets to this root when it is null or lies under a
		// different root.
		if (_target == null || _target != transform.root && _target.root != transform.root)
		{
			_target = transform.root;
			_targetRb = _target.GetComponent<Rigidbody>();
			_targetVehicle = _target.GetComponent<VehicleController>();
		}

		// Fills only the references that are still missing.
		_targetRb = _targetRb != null ? _targetRb : _target.GetComponent<Rigidbody>();
		_targetVehicle = _targetVehicle != null ? _targetVehicle : _target.GetComponent<VehicleController>();
	}

	private void OnDrawGizmosSelected()
	{
		// Red shows the positive sway range, blue the negative one.
		Gizmos.color = Color.red;
		Gizmos.DrawRay(transform.position, _shiftDirect * _moveFrame.y);
		Gizmos.color = Color.blue;
		Gizmos.DrawRay(transform.position, _shiftDirect * _moveFrame.x);
	}
}
