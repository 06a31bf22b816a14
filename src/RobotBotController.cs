/*
 * Drives a bot-controlled robot by reading its movement, turret and fire inputs from a TankBotAI
 * object instead of a player. ReanimateBot creates that AI (a ClipMaker AI when clip mode is
 * active); non-master clients get a dummy AI in OnPhotonInstantiate. Update does nothing until the
 * AI exists and initialization is done. The owner then runs the bot's own update and effects,
 * while other clients run the observer update. Turret rotation turns the camera root and spine
 * toward the AI's target in the horizontal plane and writes the chosen direction back into the
 * AI's turret axis.
 */
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;
using Disconnect;
using System.Linq;
using Engine.PropertyDrawer;
using ExitGames.Client.Photon;
using Debug = UnityEngine.Debug;


using Battle.VehicleControllers;

public class RobotBotController : RobotController
{
    #region Dependencies

    

    #endregion
    /// <summary>
    /// Null until ReanimateBot or OnPhotonInstantiate assigns it; the axis and fire accessors read
    /// it without a null check.
    /// </summary>
    protected TankBotAI tankBotAI;

    #region Components

    #endregion

    #region Const params

    #endregion

    #region public variables

    #endregion
    
    #region protected variables
     
    #endregion 

    #region private variables

    [SerializeField, ReadOnlyField]
    protected float SpineRotationSpeed = 60;

    #endregion

    #region Accessors

    public override BotAI BotAI { get { return tankBotAI; } }
    public override float TurretRotationSpeedQualifier => turretRotationSpeedQualifier;
    public override float XAxisControl => tankBotAI.XAxisControl;
    public override float YAxisControl => tankBotAI.YAxisControl;
    protected override float TurretAxisControl => tankBotAI.TurretAxisControl;
    protected override bool FireButtonPressed { get { return tankBotAI.FireButtonPressed; } }
    protected override float ZoomRotationSpeed => RotationSpeed;

    #endregion

    #region MonoBehaviour

    protected override void OnDestroy()
    {
        // Raised with RemoveFromRoomCache, so the event clears cached room events instead of being
        // cached; receivers identify the bot by the "botPhotonId" key.
        const byte botDestroyEventCode = 2;
        var parameters = new ExitGames.Client.Photon.Hashtable {{"botPhotonId", this.PhotonView.viewID}};
        PhotonNetwork.RaiseEvent(botDestroyEventCode, parameters, true, new RaiseEventOptions {CachingOption = EventCaching.RemoveFromRoomCache});

        // May still be null if the object is destroyed before either initialization path ran.
        if (tankBotAI != null) tankBotAI.OnBotDestroy();


        base.OnDestroy();
    }

    protected override void Update()
    {
        if (PhotonView == null)
        {
            return;
        }

        if (tankBotAI == null || !m_isInitialized)
        {
            return;
        }

        UpdateAnimatorRootMotion();
        if (IsMine)
        {
            tankBotAI.MyBotUpdate();
            UpdateEffects();
        }
        else
        {
            tankBotAI.OthersBotUpdate();
        }
        base.Update();
    }

    #endregion

    #region InitializationAndDestruction

    /// <summary>
    /// Only forwards to the base, but the PunRPC attribute lets this override be called as an RPC.
    /// </summary>
    [PunRPC]
    public override void Respawn(Vector3 position, Quaternion rotation, bool restoreLife)
    {
        base.Respawn(position, rotation, restoreLife);
    }

    public override void ReanimateBot()
    {
        tankBotAI = !ClipMaker.ClipMakerData.TempData.ActiveClipMode ? new TankBotAI(this) : new ClipMakerWWR.ClipMakerBotAI(this); 
        tankBotAI.Init(instantiationData.AsBot().BotBehaviour);
        base.ReanimateBot();
    }

    public override async Task OnPhotonInstantiate(PhotonMessageInfo info)
    {
        await base.OnPhotonInstantiate(info);
        // Unity's overloaded equality catches the object being destroyed while the await was
        // pending.
        if (this != null)
        {
            // The master client keeps the AI from ReanimateBot; other clients only mirror the bot
            // through a dummy AI.
            if (!BattleConnectManager.IsMasterClient)
            {
                tankBotAI = new DummyTankBotAI(this);
                tankBotAI.Init(instantiationData.AsBot().BotBehaviour);
            }
        }
    }

    #endregion

    #region VehicleBehaviour

    protected override void SetupVehiclesSpeedParams()
    {
        base.SetupVehiclesSpeedParams();

        // Example: camera speed 120 with spineRotationPercentagesSpeed 50 gives 120 * 50 / 100 =
        // 60 degrees per second.
        SpineRotationSpeed = CameraRotationSpeed * data.spineRotationPercentagesSpeed / 100f;
    }

    public override void TurretRotation()
    {
        if (!SpineRotateSystemIsOn) return;
        // With no target the look point is one unit ahead of the robot, so it aims along its
        // current heading.
        RotateToPoint(tankBotAI.Target ? tankBotAI.Target.transform.position : this.transform.position + transform.forward);
    }

    private void RotateToPoint(Vector3 posForLook)
    {
        var targetDir = (posForLook - Turret.position).normalized;
        RotateToDirection(targetDir);
    }

    private void RotateToDirection(Vector3 targetDir)
    {
        targetDir -= Vector3.up * targetDir.y; //нормалізуємо направлення, щоб дивитись у горизонтальній проєкції
        targetDir.Normalize();

        // Recorded before this frame's rotation is applied.
        lastTurretLocalRotation = Turret.localEulerAngles.y;

        var dot = Vector3.Dot(targetDir, -Turret.forward);
        // Angle from the turret's back direction, minus 90, made absolute. A target straight ahead
        // gives dot -1, acos 180°, difference 90; a target at a right angle gives dot 0 and
        // difference 0.
        var spineAngleDif = System.Math.Abs(System.Math.Acos(dot) * Mathf.Rad2Deg - 90);

        // A positive dot means the target lies behind the turret; the sign picks the turn
        // direction.
        tankBotAI.TurretAxisControl = dot > 0 ? 1 : -1;

        // The step is capped by the angle difference, e.g. 60 °/s at 0.02 s gives 1.2°, or less if
        // spineAngleDif is smaller.
        var rotationDelta =
            TurretAxisControl *
            Mathf.Min(SpineRotationSpeed * Time.deltaTime, (float) spineAngleDif);

        // The accumulated offset is passed to the spine as an absolute angle, not a delta.
        _currentCameraDeltaRotation += rotationDelta;
        pointInHierarchyCameraRootForRotation.Rotate(Vector3.up, rotationDelta, Space.World);
        RobotVisualController.RotateSpineToValue(_currentCameraDeltaRotation);
    }

    public void RotationClipMaker(Vector3 lookAtArg, bool throughRightSideArg)
    {
        // The caller chooses the side; the full per-frame step is applied with no angle cap.
        tankBotAI.TurretAxisControl = throughRightSideArg ? 1 : -1;

        var rotationDelta =
            TurretAxisControl *
            SpineRotationSpeed * Time.deltaTime;

        _currentCameraDeltaRotation += rotationDelta;
        pointInHierarchyCameraRootForRotation.Rotate(Vector3.up, rotationDelta, Space.World);
        RobotVisualController.RotateSpineToValue(_currentCameraDeltaRotation);
    }

    public void FastRotate(Vector3 directionArg)
    {
        RobotVisualController.FastRotateLegsInDirect(directionArg, false);
    }

    public void RotateSpineToValue(float rotateToArg)
    {
        RobotVisualController.RotateSpineToValue(rotateToArg);
    }

    protected override void EffectItself(VehicleEffect effect, bool inverted = false)
    {
        // Bots only receive effects whose source is a consumable.
        if (effect.Source != BonusItem.BonusType.Consumable)
            return;
        base.EffectItself(effect, inverted);
    }

    protected override void OnTargetAimed(EventId id, EventInfo ei)
    {
        base.OnTargetAimed(id, ei);
        var data = (EventInfo_IIB) ei;
        if (!data.bool1) return;
        int aimerId = data.int1;
        int targetId = data.int2;

        if (aimerId != this.data.playerId) return;
        // Skips aiming at a vehicle the AI already targets.
        if (BotAI.Target?.data.playerId == targetId) return;

        // Ignores ids that are not in the battle's vehicle table.
        if (!BattleController.allVehicles.TryGetValue(targetId, out var target)) return;
        BotAI.CurrentBehaviour.ReactOnEnemyInAimingZone(target);
    }

    protected override void OnVehicleTakesDamage(EventId id, EventInfo ei)
    {
        base.OnVehicleTakesDamage(id, ei);

        var data = (EventInfo_U) ei;

        // The first payload element is the victim's player id.
        var victimId = (int) data[0];
        if (victimId == this.data.playerId)
        {
            tankBotAI.OnBotTakesDamage(id, ei);
        }
    }

    #endregion
}
