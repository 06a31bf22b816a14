using BotGroupAI;
using UnityEngine;

namespace ClipMakerWWR
{
	/// <summary>
	/// The AI of a bot in a clip: it takes no decisions of its own. The clip maker's tasks drive it
	/// through the axes, the move direction and the fire button that RobotBotController reads, and
	/// turn its spine themselves (RotationClipMaker), so the bot's own turn toward a target is off.
	/// </summary>
	public class ClipMakerBotAI : TankBotAI, IUnitAI
	{
		#region Fields

		private BotBehaviour _normalState;
		private bool _pathFound;

		#endregion
		#region Global Properties

		public VehicleController ThisVehicle
		{
			get { return Vehicle; }
		}

		public Vector3 Position
		{
			get { return Vehicle.transform.position; }
		}

		/// <summary>
		/// Where the path leads; FindPath plans toward it.
		/// </summary>
		public Vector3 PositionToMove { get; set; }

		/// <summary>
		/// The behaviour the bot was given when it joined.
		/// </summary>
		public BotBehaviour NormalState
		{
			get { return _normalState; }
		}

		/// <summary>
		/// The spawner that owns this bot in the clip.
		/// </summary>
		public SpawnWWR Spawner { get; set; }

		#endregion
		#region Ctor

		public ClipMakerBotAI(RobotBotController vehicle) : base(vehicle)
		{
			vehicle.SpineRotateSystemIsOn = false;
		}

		#endregion
		#region Methods

		public override void Init(BotBehaviour behaviour)
		{
			base.Init(behaviour);
			_normalState = CurrentBehaviour;
		}

		/// <summary>
		/// Nothing to decide: the tasks set the controls.
		/// </summary>
		public override void MyBotUpdate()
		{
		}

		/// <summary>
		/// Puts the bot into the behaviour given; the target is dropped unless it is kept.
		/// </summary>
		public void SetState(BotBehaviour stateArg, bool keepTargetArg)
		{
			base.Init(stateArg);
			if (!keepTargetArg)
			{
				Target = null;
			}
		}

		/// <summary>
		/// With no navigation mesh the path is the straight line to PositionToMove; it is found when
		/// nothing stands on that line at body height.
		/// </summary>
		public bool FindPath()
		{
			_pathFound = !Physics.Linecast(Position + Vector3.up, PositionToMove + Vector3.up, BattleController.HitMask, QueryTriggerInteraction.Ignore);
			return _pathFound;
		}

		/// <summary>
		/// One step along the found path: the wanted direction points at its end. Without a path, or
		/// when told not to go, the bot stops.
		/// </summary>
		public void Move(bool alongPathArg)
		{
			if (!alongPathArg || !_pathFound)
			{
				Stop();
				return;
			}
			Vector3 direction = PositionToMove - Position;
			direction.y = 0.0f;
			Vehicle.NeedMoveDirection = direction.normalized;
		}

		/// <summary>
		/// Sets the axes: forward along the vehicle's forward, turn toward its right.
		/// </summary>
		public void Move(float forwardArg, float turnArg)
		{
			YAxisControl = forwardArg;
			XAxisControl = turnArg;
		}

		public void SetSpeed(float forwardArg)
		{
			YAxisControl = forwardArg;
		}

		public void SetRotation(float turnArg)
		{
			XAxisControl = turnArg;
		}

		public void SetFire(bool pressedArg)
		{
			FireButtonPressed = pressedArg;
		}

		public void Stop()
		{
			_pathFound = false;
			Vehicle.NeedMoveDirection = Vector3.zero;
			XAxisControl = 0.0f;
			YAxisControl = 0.0f;
		}

		#endregion
	}
}
