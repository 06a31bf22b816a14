/*
 * Three interchangeable gun sight HUD modules implement IGunSight. Each turns a world-space aim
 * point into a GUI-camera position by projecting it through the main camera's viewport. Each also
 * reacts to Dispatcher events to show, hide or switch the sight as the local tank appears, aims,
 * dies or respawns and as the battle ends; Awake's subscriptions are mirrored by removals in
 * OnDestroy. For a player who has not finished the battle tutorial, Show is held back until the
 * local vehicle first fires. Module_GunSightSJ swaps a static sight and a spinning target sight,
 * Module_GunSightTW scales one sight by distance, and Module_GunSightWWR steadies the sight, hides
 * it off screen and rests it at a default position.
 */
using System;
using UnityEngine;

/// <summary>
/// Drives two GameObjects: a static sight that follows the aim point and a target sight whose inner
/// and outer sprites spin while the local player has a target aimed.
/// </summary>
public class Module_GunSightSJ : InterfaceModuleBase, IGunSight
{
    [SerializeField]
    private GameObject staticGunsight;

    [SerializeField]
    private GameObject targetGunsight;

    [SerializeField]
    private tk2dSprite innerSprite;

    [SerializeField]
    private tk2dSprite outerSprite;

    /// <summary>
    /// Degrees per second around Z. The opposite sign on the outer ring makes the rings turn
    /// against each other; at 60 fps, 50 and -50 turn each ring about 0.83 degrees per frame.
    /// </summary>
    [SerializeField]
    private float innerRotationSpeed = 50f;

    [SerializeField]
    private float outerRotationSpeed = -50f;

    private States state;

    /// <summary>
    /// This sight has no lock progress bar, so callers receive null.
    /// </summary>
    public IProgressBar TargetLockedProgressBar
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Set once the tutorial path has shown the module, so Update calls Show at most once per
    /// instance.
    /// </summary>
    private bool wasGunSightEnabledForTutorialLesson;

	public Module_GunSightSJ()
	{
	}

	/// <summary>
	/// Each assignment activates the target sight for Target and deactivates it for Static.
	/// HideTargetGunSight and OnTankKilled can still turn it off without changing the state.
	/// </summary>
	private Module_GunSightSJ.States State
	{
		get
		{
			return this.state;
		}
		set
		{
			this.state = value;
			this.targetGunsight.gameObject.SetActive(this.state == Module_GunSightSJ.States.Target);
		}
	}

	protected override void Awake()
	{
		base.Awake();
		Dispatcher.Subscribe(EventId.MainTankAppeared, new Dispatcher.EventSubscribeHandler(this.OnMainTankAppeared), 3);
		Dispatcher.Subscribe(EventId.MyTankRespawned, new Dispatcher.EventSubscribeHandler(this.OnMyTankRespawned), 3);
		Dispatcher.Subscribe(EventId.BattleEnd, new Dispatcher.EventSubscribeHandler(this.OnBattleEnd), 3);
		Dispatcher.Subscribe(EventId.TargetAimed, new Dispatcher.EventSubscribeHandler(this.OnTargetAimed), 3);
		Dispatcher.Subscribe(EventId.TankKilled, new Dispatcher.EventSubscribeHandler(this.OnTankKilled), 3);
		// The static sight stays hidden until the main tank appears or the local tank respawns.
		this.staticGunsight.gameObject.SetActive(false);
		// Assigned through the property rather than the field, so the target sight starts
		// inactive.
		this.State = Module_GunSightSJ.States.Static;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		Dispatcher.Unsubscribe(EventId.MainTankAppeared, new Dispatcher.EventSubscribeHandler(this.OnMainTankAppeared));
		Dispatcher.Unsubscribe(EventId.MyTankRespawned, new Dispatcher.EventSubscribeHandler(this.OnMyTankRespawned));
		Dispatcher.Unsubscribe(EventId.BattleEnd, new Dispatcher.EventSubscribeHandler(this.OnBattleEnd));
		Dispatcher.Unsubscribe(EventId.TargetAimed, new Dispatcher.EventSubscribeHandler(this.OnTargetAimed));
		Dispatcher.Unsubscribe(EventId.TankKilled, new Dispatcher.EventSubscribeHandler(this.OnTankKilled));
	}

	private void OnMainTankAppeared(EventId id, EventInfo info)
	{
		// While the tutorial is unfinished, showing waits for Update's first-fire check; the
		// static sight is enabled either way.
		if (ProfileInfo.IsBattleTutorialCompleted)
		{
			this.Show(EventId.BattleStart, null);
		}
		this.staticGunsight.gameObject.SetActive(true);
	}

	private void OnMyTankRespawned(EventId id, EventInfo info)
	{
		this.staticGunsight.gameObject.SetActive(true);
	}

	private void OnBattleEnd(EventId id, EventInfo info)
	{
		this.Hide(EventId.BattleStart, null);
	}

	/// <summary>
	/// WorldToViewportPoint gives x and y from 0 to 1 across the main camera's view, with z as
	/// depth. The depth is zeroed before the point is mapped into the GUI camera's world space.
	/// </summary>
	private Vector3 PositionFrom3DCameraToGUI(Vector3 position)
	{
		position = Camera.main.WorldToViewportPoint(position);
		position.z = 0f;
		position = GameData.CurSceneGuiCamera.ViewportToWorldPoint(position);
		return position;
	}

	public void ShowTargetGunSight(Vector3 position, float distance)
	{
		position = this.PositionFrom3DCameraToGUI(position);
		// Within 200 units (squared distance 40000) the sight moves 10% of the way toward the new
		// point per call; when farther it jumps there. For example, a 100-unit gap shrinks to 90
		// after one call.
		this.targetGunsight.transform.position = (Vector3.SqrMagnitude(position - this.targetGunsight.transform.position) <= 40000f) ? Vector3.Lerp(this.targetGunsight.transform.position, position, 0.1f) : position;
	}

	public void ShowStaticGunSight(Vector3 position)
	{
		// The static sight moves only after OnMainTankAppeared or OnMyTankRespawned has enabled
		// it.
		if (this.staticGunsight.activeSelf)
		{
			this.staticGunsight.transform.position = this.PositionFrom3DCameraToGUI(position);
		}
	}

	public void HideTargetGunSight()
	{
		this.targetGunsight.SetActive(false);
	}

	public void HideStaticGunSight()
	{
	}

	private void OnTargetAimed(EventId id, EventInfo ei)
	{
		EventInfo_IIB eventInfo_IIB = (EventInfo_IIB)ei;
		// int1 holds the player id, so aim events of other players are ignored; bool1 true selects
		// Target.
		if (eventInfo_IIB.int1 != BattleController.MyPlayerId)
		{
			return;
		}
		this.State = ((!eventInfo_IIB.bool1) ? Module_GunSightSJ.States.Static : Module_GunSightSJ.States.Target);
	}

	private void OnTankKilled(EventId id, EventInfo ei)
	{
		EventInfo_III eventInfo_III = (EventInfo_III)ei;
		// Only the local player's death hides both sights. The static one returns on respawn, and
		// the target one returns on the next assignment of Target.
		if (eventInfo_III.int1 != BattleController.MyPlayerId)
		{
			return;
		}
		this.targetGunsight.SetActive(false);
		this.staticGunsight.SetActive(false);
	}

	private void Update()
	{
		// Unity's bool conversion of UnityEngine.Object makes this false for a missing or
		// destroyed vehicle.
		if (!BattleController.MyVehicle)
		{
			return;
		}
		// The rings spin only while targeting and visible.
		if (this.state == Module_GunSightSJ.States.Target && this.targetGunsight.activeSelf)
		{
			this.innerSprite.transform.Rotate(0f, 0f, this.innerRotationSpeed * Time.deltaTime);
			this.outerSprite.transform.Rotate(0f, 0f, this.outerRotationSpeed * Time.deltaTime);
		}
		// On the tutorial path, the module first appears when the local vehicle's primary fire is
		// on.
		if (!ProfileInfo.IsBattleTutorialCompleted && !this.wasGunSightEnabledForTutorialLesson && BattleController.MyVehicle.PrimaryFireIsOn)
		{
			this.wasGunSightEnabledForTutorialLesson = true;
			this.Show(EventId.BattleStart, null);
		}
	}

    public enum States
    {
        Static,
        Target
    }
}

/// <summary>
/// Uses a single sight wrapper whose size shrinks as target distance grows; State follows the zoom
/// event.
/// </summary>
public class Module_GunSightTW : InterfaceModuleBase, IGunSight
{
    public IProgressBar TargetLockedProgressBar
    {
        get
        {
            return null;
        }
    }

	[SerializeField]
	private tk2dBaseSprite gunsightWrapper;

	/// <summary>
	/// These are the bounds for the distance-based scale factor, which is then doubled for the
	/// sprite.
	/// </summary>
	[SerializeField]
	private float minGunsightScale = 0.8f;

	[SerializeField]
	private float maxGunsightScale = 1f;

	private States state;

	private bool wasGunSightEnabledForTutorialLesson;

	public Module_GunSightTW()
	{
	}

	private Module_GunSightTW.States State
	{
		get
		{
			return this.state;
		}
		set
		{
			this.state = value;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		Dispatcher.Subscribe(EventId.MainTankAppeared, new Dispatcher.EventSubscribeHandler(this.OnMainTankAppeared), 3);
		Dispatcher.Subscribe(EventId.BattleEnd, new Dispatcher.EventSubscribeHandler(this.OnBattleEnd), 3);
		Dispatcher.Subscribe(EventId.TankKilled, new Dispatcher.EventSubscribeHandler(this.OnTankKilled), 3);
		Dispatcher.Subscribe(EventId.ZoomStateChanged, new Dispatcher.EventSubscribeHandler(this.OnZoomStateChanged), 3);
		this.State = Module_GunSightTW.States.Standart;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		Dispatcher.Unsubscribe(EventId.MainTankAppeared, new Dispatcher.EventSubscribeHandler(this.OnMainTankAppeared));
		Dispatcher.Unsubscribe(EventId.BattleEnd, new Dispatcher.EventSubscribeHandler(this.OnBattleEnd));
		Dispatcher.Unsubscribe(EventId.TankKilled, new Dispatcher.EventSubscribeHandler(this.OnTankKilled));
		Dispatcher.Unsubscribe(EventId.ZoomStateChanged, new Dispatcher.EventSubscribeHandler(this.OnZoomStateChanged));
	}

	private void OnMainTankAppeared(EventId id, EventInfo info)
	{
		if (ProfileInfo.IsBattleTutorialCompleted)
		{
			this.Show(EventId.BattleStart, null);
		}
	}

	private void OnBattleEnd(EventId id, EventInfo info)
	{
		this.Hide(EventId.BattleStart, null);
	}

	private Vector3 PositionFrom3DCameraToGUI(Vector3 position)
	{
		position = Camera.main.WorldToViewportPoint(position);
		position.z = 0f;
		position = GameData.CurSceneGuiCamera.ViewportToWorldPoint(position);
		return position;
	}

	public void ShowTargetGunSight(Vector3 position, float distance)
	{
		// The wrapper is reactivated on every call, so aiming again undoes HideTargetGunSight and
		// OnTankKilled.
		this.gunsightWrapper.gameObject.SetActive(true);
		// The scale is 25 divided by distance, clamped to the bounds. At 50 units, 0.5 rises to
		// 0.8, giving a sprite scale of 1.6. At 20 units, 1.25 drops to 1, giving 2. At 0 the
		// division gives infinity, which clamps to the maximum.
		float scale = Mathf.Clamp(25f / distance, this.minGunsightScale, this.maxGunsightScale);
		float spriteScale = 2f * scale;
		this.gunsightWrapper.scale = new Vector3(spriteScale, spriteScale, 1f);
		position = this.PositionFrom3DCameraToGUI(position);
		// Uses the same 200-unit rule as the SJ sight: a 10% lerp per call when close, a jump when
		// far.
		this.gunsightWrapper.transform.position = (Vector3.SqrMagnitude(position - this.gunsightWrapper.transform.position) <= 40000f) ? Vector3.Lerp(this.gunsightWrapper.transform.position, position, 0.1f) : position;
	}

	public void ShowStaticGunSight(Vector3 position)
	{
	}

	public void HideTargetGunSight()
	{
		this.gunsightWrapper.gameObject.SetActive(false);
	}

	public void HideStaticGunSight()
	{
	}

	private void OnZoomStateChanged(EventId id, EventInfo ei)
	{
		EventInfo_B eventInfo_B = (EventInfo_B)ei;
		// bool1 true means zoomed in.
		this.State = ((!eventInfo_B.bool1) ? Module_GunSightTW.States.Standart : Module_GunSightTW.States.Zoomed);
	}

	private void OnTankKilled(EventId id, EventInfo ei)
	{
		EventInfo_III eventInfo_III = (EventInfo_III)ei;
		if (eventInfo_III.int1 != BattleController.MyPlayerId)
		{
			return;
		}
		this.gunsightWrapper.gameObject.SetActive(false);
	}

	private void Update()
	{
		if (!BattleController.MyVehicle)
		{
			return;
		}
		if (!ProfileInfo.IsBattleTutorialCompleted && !this.wasGunSightEnabledForTutorialLesson && BattleController.MyVehicle.PrimaryFireIsOn)
		{
			this.wasGunSightEnabledForTutorialLesson = true;
			this.Show(EventId.BattleStart, null);
		}
	}

    public enum States
    {
        Standart,
        Zoomed
    }
}

/// <summary>
/// Keeps both sight pictures under one root and tracks an accepted target position, so a brief jump
/// of the aim point does not drag the sight away at once. With no target, the sight eases back
/// toward _defaultPosition each LateUpdate.
/// </summary>
public class Module_GunSightWWR : InterfaceModuleBase, IGunSight
{
    public IProgressBar TargetLockedProgressBar
    {
        get
        {
            return null;
        }
    }

	[Header("Корневой объект для прицела"), Tooltip("Это должен быть пустой объект в который вложены все картинки прицелов")]
	[SerializeField]
	private GameObject _gunsightRoot;

	[SerializeField]
	private Transform _defaultPosition;

	[Header("Прицел если есть цель"), SerializeField]
	private GameObject _gunsightActivePicture;

	[Header("Прицел если есть нет цели"), SerializeField]
	private GameObject _gunsightDisactivePicture;

	/// <summary>
	/// The lerp factors here are multiplied by Time.smoothDeltaTime, and Vector3.Lerp clamps t to
	/// 1. At 20, any frame of 0.05 s or longer snaps fully to the goal; at 60 fps about a third of
	/// the gap closes per frame.
	/// </summary>
	private const float _SPEED_MOBING_TO_STANDART_POSITION = 20f;

	private const float _DISTANCE_FOR_DRAWING_SIGHT_WITHOUT_TARGET = 2000f;

	/// <summary>
	/// Squared distance, meaning 2500 GUI units; beyond it the sight jumps instead of gliding.
	/// </summary>
	private const float _MAX_DISTANCE_FOR_SMOOTH_GUNSIGHT_MOVING = 6.25E+06f;

    /// <summary>
    /// Squared distance, meaning 65 units. A larger gap counts as a possible new target and must
    /// persist past TARGET_IN_STACK_TIME_RELAIBLE_BOUNDARY seconds before it is accepted.
    /// </summary>
    private const float _MAX_DISTANCE_FOR_NOT_DETECTING_NEW_TARGET = 4225f;

    private const float _SMOOTH_GUNSIGHT_MOVING_COEFF = 20f;

    /// <summary>
    /// Viewport margin: a point up to 0.1 of the view width beyond either side still counts as on
    /// screen. For example, x = 1.05 keeps the sight and x = 1.15 hides it.
    /// </summary>
    private const float _CAMERA_PSEUDO_FRAME_COEFF_SIZE = 0.1f;

	private const float TARGET_IN_STACK_TIME_RELAIBLE_BOUNDARY = 0.1f;

    /// <summary>
    /// States starts at 1, so the default value 0 is not a member; the initializer gives a valid
    /// starting state.
    /// </summary>
    private States _state = States.Static;

	/// <summary>
	/// Seconds accumulated across calls while the root is far from the accepted position; the
	/// counter resets only when a new position is accepted.
	/// </summary>
	private float _targetInStackTime;

	private Vector3 _actualPosition;

	private bool _wasGunSightEnabledForTutorialLesson;

	/// <summary>
	/// Requests one unsmoothed placement after the tank appears or respawns. Whichever of
	/// ShowStaticGunSight or MoveStaticGunSightToDefaultPosition runs first consumes it.
	/// </summary>
	private bool _instantlySetPosition;

	/// <summary>
	/// Cached visibility of _gunsightRoot. It starts true, so a first assignment of true does not
	/// call SetActive.
	/// </summary>
	private bool _gunRootVisible = true;

	private Module_GunSightWWR.States State
	{
		get
		{
			return this._state;
		}
		set
		{
			// The pictures switch only on a real Static/Target change. Because _state already
			// starts as Static, Awake's assignment changes nothing and the initial pictures come
			// from the scene.
			if (this._state != value)
			{
				if (this._state == Module_GunSightWWR.States.Static && value == Module_GunSightWWR.States.Target)
				{
					this._gunsightActivePicture.SetActive(true);
					this._gunsightDisactivePicture.SetActive(false);
				}
				else if (this._state == Module_GunSightWWR.States.Target && value == Module_GunSightWWR.States.Static)
				{
					this._gunsightActivePicture.SetActive(false);
					this._gunsightDisactivePicture.SetActive(true);
				}
				this._state = value;
			}
		}
	}

	private bool GunRootActive
	{
		get
		{
			return this._gunRootVisible;
		}
		set
		{
			if (this._gunRootVisible != value)
			{
				this._gunRootVisible = value;
				this._gunsightRoot.SetActive(this._gunRootVisible);
			}
		}
	}

	protected override void Awake()
	{
		base.Awake();
		Dispatcher.Subscribe(EventId.MainTankAppeared, new Dispatcher.EventSubscribeHandler(this.OnMainTankAppeared), 3);
		Dispatcher.Subscribe(EventId.BattleEnd, new Dispatcher.EventSubscribeHandler(this.OnBattleEnd), 3);
		Dispatcher.Subscribe(EventId.TargetAimed, new Dispatcher.EventSubscribeHandler(this.OnTargetAimed), 3);
		Dispatcher.Subscribe(EventId.TankKilled, new Dispatcher.EventSubscribeHandler(this.OnTankKilled), 3);
		Dispatcher.Subscribe(EventId.TankRespawned, new Dispatcher.EventSubscribeHandler(this.OnVehicleRespawned), 3);
		Dispatcher.Subscribe(EventId.OnStatTableChangeVisibility, new Dispatcher.EventSubscribeHandler(this.OnStatTableChangeVisibility), 3);
		this.State = Module_GunSightWWR.States.Static;
		// Seeds the accepted position with the root's starting position, so the first distance
		// check has a reference.
		this._actualPosition = this._gunsightRoot.transform.position;
	}

	private void Update()
	{
		if (!BattleController.MyVehicle)
		{
			return;
		}
		if (!ProfileInfo.IsBattleTutorialCompleted && !this._wasGunSightEnabledForTutorialLesson && BattleController.MyVehicle.PrimaryFireIsOn)
		{
			this._wasGunSightEnabledForTutorialLesson = true;
			this.Show(EventId.BattleStart, null);
		}
	}

	private void LateUpdate()
	{
		// Nothing moves unless the local vehicle exists, is the main one and is alive.
		if (null == BattleController.MyVehicle || !BattleController.MyVehicle.IsMain || !BattleController.MyVehicle.IsAvailable)
		{
			return;
		}
		// In the Static state the sight is pulled toward the default position every frame, after
		// Update.
		if (this.State == Module_GunSightWWR.States.Static)
		{
			this.MoveStaticGunSightToDefaultPosition();
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		Dispatcher.Unsubscribe(EventId.MainTankAppeared, new Dispatcher.EventSubscribeHandler(this.OnMainTankAppeared));
		Dispatcher.Unsubscribe(EventId.BattleEnd, new Dispatcher.EventSubscribeHandler(this.OnBattleEnd));
		Dispatcher.Unsubscribe(EventId.TargetAimed, new Dispatcher.EventSubscribeHandler(this.OnTargetAimed));
		Dispatcher.Unsubscribe(EventId.TankKilled, new Dispatcher.EventSubscribeHandler(this.OnTankKilled));
		Dispatcher.Unsubscribe(EventId.TankRespawned, new Dispatcher.EventSubscribeHandler(this.OnVehicleRespawned));
		Dispatcher.Unsubscribe(EventId.OnStatTableChangeVisibility, new Dispatcher.EventSubscribeHandler(this.OnStatTableChangeVisibility));
	}

	private void OnMainTankAppeared(EventId id, EventInfo info)
	{
		if (ProfileInfo.IsBattleTutorialCompleted)
		{
			this.Show(EventId.BattleStart, null);
		}
		// The next placement is immediate, so the sight does not glide from where it was before
		// the tank appeared.
		this._instantlySetPosition = true;
		this.GunRootActive = true;
	}

	private void OnBattleEnd(EventId id, EventInfo info)
	{
		this.Hide(EventId.BattleStart, null);
	}

	private void OnVehicleRespawned(EventId eid, EventInfo ei)
	{
		int playerId = (ei as EventInfo_I).int1;
		if (playerId != BattleController.MyPlayerId)
		{
			return;
		}
		// On the local player's respawn, the sight resets to Static and forces an instant
		// placement.
		this.State = Module_GunSightWWR.States.Static;
		this._instantlySetPosition = true;
		this.GunRootActive = true;
	}

	private void OnTargetAimed(EventId id, EventInfo ei)
	{
		EventInfo_IIB eventInfo_IIB = (EventInfo_IIB)ei;
		if (eventInfo_IIB.int1 != BattleController.MyPlayerId)
		{
			return;
		}
		this.State = ((!eventInfo_IIB.bool1) ? Module_GunSightWWR.States.Static : Module_GunSightWWR.States.Target);
	}

	private void OnTankKilled(EventId id, EventInfo ei)
	{
		EventInfo_III eventInfo_III = (EventInfo_III)ei;
		if (eventInfo_III.int1 != BattleController.MyPlayerId)
		{
			return;
		}
		this.GunRootActive = false;
	}

	private void OnStatTableChangeVisibility(EventId id, EventInfo info)
	{
		// Passes the inverse of bool1, so the module is deactivated while the flag is true.
		this.SetActive(!((EventInfo_B)info).bool1);
	}

	public void ShowTargetGunSight(Vector3 position, float distance)
	{
		// Order matters here: the root is made visible first, and PositionFrom3DCameraToGUI may
		// then hide it again when the point is behind the camera or off to the side.
		this.State = Module_GunSightWWR.States.Target;
		this.GunRootActive = true;
		position = this.PositionFrom3DCameraToGUI(position);
		// The gap measured is between the root and the last accepted position, not the new point.
		// With the root 100 units away, 10000 exceeds 4225, so the new point is taken only after
		// more than 0.1 s of such calls. At 50 units (2500) it is taken at once.
		float sqrDistance = Vector3.SqrMagnitude(this._actualPosition - this._gunsightRoot.transform.position);
		if (sqrDistance > _MAX_DISTANCE_FOR_NOT_DETECTING_NEW_TARGET)
		{
			this._targetInStackTime += Time.deltaTime;
			if (this._targetInStackTime > TARGET_IN_STACK_TIME_RELAIBLE_BOUNDARY)
			{
				this._targetInStackTime = 0f;
				this._actualPosition = position;
			}
		}
		else
		{
			this._actualPosition = position;
		}
		// Glides with the smoothed-time lerp while the gap is at most 2500 units; otherwise it
		// snaps to the accepted position.
		this._gunsightRoot.transform.position = ((sqrDistance <= _MAX_DISTANCE_FOR_SMOOTH_GUNSIGHT_MOVING) ? Vector3.Lerp(this._gunsightRoot.transform.position, this._actualPosition, _SMOOTH_GUNSIGHT_MOVING_COEFF * Time.smoothDeltaTime) : this._actualPosition);
	}

	public void ShowStaticGunSight(Vector3 position)
	{
		// Ignored while a target is shown, so only the target path positions the root then.
		if (this.State != Module_GunSightWWR.States.Static)
		{
			return;
		}
		this.GunRootActive = true;
		position = this.PositionFrom3DCameraToGUI(position);
		if (this._instantlySetPosition)
		{
			this._instantlySetPosition = false;
			this._gunsightRoot.transform.position = position;
			return;
		}
		this._gunsightRoot.transform.position = Vector3.Lerp(this._gunsightRoot.transform.position, position, _SMOOTH_GUNSIGHT_MOVING_COEFF * Time.smoothDeltaTime);
	}

	private void MoveStaticGunSightToDefaultPosition()
	{
		this.GunRootActive = true;
		if (this._instantlySetPosition)
		{
			this._instantlySetPosition = false;
			this._gunsightRoot.transform.position = this._defaultPosition.position;
			return;
		}
		// Eases toward the inspector-assigned anchor at the same rate as the target glide.
		this._gunsightRoot.transform.position = Vector3.Lerp(this._gunsightRoot.transform.position, this._defaultPosition.position, _SPEED_MOBING_TO_STANDART_POSITION * Time.smoothDeltaTime);
	}

	public void HideTargetGunSight()
	{
	}

	public void HideStaticGunSight()
	{
		this.GunRootActive = false;
	}

	private Vector3 PositionFrom3DCameraToGUI(Vector3 position)
	{
		position = Camera.main.WorldToViewportPoint(position);
		// A negative z means the point lies behind the main camera. Only x is checked against the
		// margin; y is not.
		if (position.z < 0f || position.x < -_CAMERA_PSEUDO_FRAME_COEFF_SIZE || position.x > 1f + _CAMERA_PSEUDO_FRAME_COEFF_SIZE)
		{
			this.GunRootActive = false;
		}
		else
		{
			this.GunRootActive = true;
		}
		position.z = 0f;
		position = GameData.CurSceneGuiCamera.ViewportToWorldPoint(position);
		return position;
	}

    public enum States
    {
        Static = 1,
        Target
    }
}
