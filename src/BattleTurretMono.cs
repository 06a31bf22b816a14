/*
 * Places a Photon-networked turret at its owner's drone position, builds a turret model and a
 * state-machine controller around it, and drives both every frame. Target choices are broadcast by
 * RPC so every client assigns the same target. The turret switches off after the consumable's
 * duration or when its owner's vehicle is killed. On destruction it releases its mover and event
 * subscription and plays explosion effects.
 */
using Battle;
using System;
using Battle.AI.StateMachines;
using Consumables.BattleItems.BattleTurret.Movers;
using UnityEngine;
using BattleDroneEnemySearching;
using CodeStage.AntiCheat.ObscuredTypes;

// ReSharper disable once CheckNamespace
public class BattleTurretMono : BattleItem
{
    [SerializeField]
    private Transform _rootVisualModel;
    [SerializeField]
    private BaseMonoBattleTurretMover mover;
    [SerializeField]
    private AnimationCurve moveCurve;
    [SerializeField]
    private float movePeriod = 1.5f;
    [SerializeField]
    private ObscuredFloat rotationSpeed = 220;
    [SerializeField]
    private ObscuredFloat targetSearchPeriod = 0.3f;
    [SerializeField]
    private ObscuredFloat waitingTargetPeriod = 1.5f;
    [SerializeField]
    private Shell shellPrefab;
    [SerializeField]
    private GameObject shotFX;
    [SerializeField]
    private GameObject _shotFXLong;
    [SerializeField]
    private GameObject _birthFX;
    [SerializeField]
    private GameObject explosionFX;
    [SerializeField]
    private AudioClip launchSound;
    [SerializeField]
    private AudioClip[] shotSounds;
    [SerializeField]
    private int _shotSoundsQuantity;
    [SerializeField]
    private float _shotSoundsInterval;
    [SerializeField]
    private AudioClip explosionSound;
    [SerializeField]
    private float fallingAcceleration = 10;
    [SerializeField]
    private Transform[] barrels;
    [SerializeField]
    private AudioClip disablingSound;

    private IBattleTurret _battleTurret;
    private IStateMachineController<BattleTurretStates> _baseBattleTurretStateController;
    
    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        base.OnPhotonInstantiate(info);

        // With no barrels assigned, the turret's own transform serves as the single barrel.
        if (barrels == null || barrels.Length == 0)
        {
            barrels = new[] { transform };
        }

        NearestEnemy targetDetector = new NearestEnemy(this);
        // The float cast avoids integer division, so a range of 4 gives a rest time of 0.25 rather
        // than 0.
        ObscuredFloat restTime = 1 / (float)consumableInfo.range;
        transform.position = owner.PositionForDrone;
        EffectPoolDispatcher.GetFromPool(_birthFX, transform.position, transform.rotation, true, transform, true);
        mover.Activate(owner, transform);
        IStateMachine stateMachine = new StateMachine();
        _battleTurret = new BattleTurret(this, _rootVisualModel, owner, CallTargetingRpc, movePeriod, moveCurve, rotationSpeed, shellPrefab, shotFX, _shotFXLong, launchSound, shotSounds, barrels, 
                                         fallingAcceleration, disablingSound, targetDetector, consumableInfo.powerValue, consumableInfo.radius, _shotSoundsQuantity, _shotSoundsInterval);
        _baseBattleTurretStateController = new BattleTurretStatesController(_battleTurret, stateMachine, restTime, targetSearchPeriod, waitingTargetPeriod);
        // The controller starts in the appearing state; it must be built here before Update runs,
        // since Update calls into it.
        _baseBattleTurretStateController.SetState(BattleTurretStates.AppearingId);
        // The call is found by method name, so renaming SwitchOffTurret silently stops the
        // duration timer.
        Invoke("SwitchOffTurret", consumableInfo.duration);
        Dispatcher.Subscribe(EventId.TankKilled, OnVehicleKilled, eventPriority: 3);
        if (photonView.isMine)
        {
            Dispatcher.Send(EventId.DroneActivated, new EventInfo_SimpleEvent(), Dispatcher.EventTargetType.Local);
        }
    }

    private void OnVehicleKilled(EventId id, EventInfo ei)
    {
        // The event payload's int1 holds the killed player's id, which is compared with the
        // owner's id.
        int playerId = ((EventInfo_III) ei).int1;
        if (playerId == owner.data.playerId)
        {
            SwitchOffTurret();
        }
    }

    private void SwitchOffTurret()
    {
        mover.Disactivate();
        _baseBattleTurretStateController.SwitchOff();
    }

    [PunRPC]
    private void SetTarget_RPC(int targetId)
    {
        VehicleController targetVehicle;
        // An unknown id, including the -1 sent for no target, leaves targetVehicle null, so the
        // turret's target is cleared.
        BattleController.allVehicles.TryGetValue(targetId, out targetVehicle);
        _battleTurret.Target = targetVehicle;
    }

    private void CallTargetingRpc(VehicleController target)
    {
        // The RPC goes to all clients including the sender, so even the local turret gets its
        // target only through SetTarget_RPC.
        photonView.RPC("SetTarget_RPC", PhotonTargets.All, target != null ? target.data.playerId : -1);
    }

    private async void Update()
    {
        mover.UpdateMover();
        // Unity does not await Update, so the state update can finish after this frame, while the
        // mover has already been updated.
        await _baseBattleTurretStateController.UpdateState();
    }
    
    private void OnDestroy()
    {
        mover.Disactivate();
        StopAllCoroutines();
        // Unsubscribing stops a destroyed turret from reacting to later TankKilled events.
        Dispatcher.Unsubscribe(EventId.TankKilled, OnVehicleKilled);
        Dispatcher.Send(EventId.CachedBattleConsumableDestroyed, new EventInfo_I(photonView.viewID), Dispatcher.EventTargetType.Local);
        EffectPoolDispatcher.GetFromPool(explosionFX, transform.position, transform.rotation);
        AudioDispatcher.PlayClipAtPosition(explosionSound, transform.position);
    }

}
