/*
 * Extends the tank controller with terrain-contact tracking, a one-shot respawn effect, a
 * terrain-hit sound and a damage voice cue. Collision enter and exit keep a count of touching
 * terrain colliders, which the ground check reads for the locally owned vehicle. After network
 * instantiation, the wheel array is split so that smart wheels are held apart, and the longest
 * mutation-curve time among them is recorded. Respawn re-arms a flag that Update consumes once the
 * vehicle is available.
 */
using System;
using System.Threading.Tasks;
using Audio.VoiceEventHandlers;
using UnityEngine;
using UnityEngine.Assertions;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using System.Linq;

public class TankControllerIT : TankController
{
    private const float normalGroundedTimeForResetMutateWheels = .25f;

    private float timeWithGroundContactWithMainWheelsOnly;

    private float timeWithoutGroundContact;
    /// <summary>
    /// Largest final key time over all smart wheels' mutation curves; stays 0 when there are no
    /// smart wheels.
    /// </summary>
    private float timeWithoutGroundContactMax;

    [Header("Точки для выравнивания префабов")]
    public Transform MiddleBottomPoint;

    [Header("Эффект возрождения")]
    [SerializeField] private GameObject respawnEffect;

    public AudioClip hitTerrainSound;

    private bool needShowRespawnEffect = true;

    private IVoiceHandler damageTakenVoiceHandler;

    private SmartWheelIT[] smartWheels;

    /// <summary>
    /// Raised on entering and lowered on leaving a terrain-layer collider, so a value above 0 means
    /// some terrain is touching.
    /// </summary>
    private int groundTouchCounter = 0;

    protected override void OnCollisionEnter(Collision collision)
    {
        // Layer bit test: for layer 8, 1 << 8 is 256, and a nonzero AND with the mask means the
        // layer is terrain.
        if (((1 << (collision.gameObject.layer)) & BattleController.TerrainLayerMask) > 0)
            groundTouchCounter++;
    }

    void OnCollisionExit(Collision collision)
    {
        if (((1 << (collision.gameObject.layer)) & BattleController.TerrainLayerMask) > 0)
            groundTouchCounter--;
    }

    protected override void Update()
    {
        base.Update();
        ShowRespawnEffectIfNeed();
    }

    public override async Task OnPhotonInstantiate(PhotonMessageInfo info)
    {
        await base.OnPhotonInstantiate(info);
        // The object may be destroyed during the await; Unity's overloaded null check catches that
        // case and skips setup.
        if (this == null)
            return;

        damageTakenVoiceHandler = new DamageTakenVoiceHandler();
        var basicWheels = new List<Wheel>();
        var smartWheels = new List<SmartWheelIT>();
        for (var i = 0; i < wheels.Length; i++)
        {
            var wheel = wheels[i];
            if (wheel is SmartWheelIT)
            {
                smartWheels.Add(wheel as SmartWheelIT);
            }
            else
            {
                basicWheels.Add(wheel);
            }
        }

        // The inherited wheels array is replaced with only the non-smart wheels.
        wheels = basicWheels.ToArray();
        this.smartWheels = smartWheels.ToArray();
        for (var index = 0; index < this.smartWheels.Length; index++)
        {
            var wheel = this.smartWheels[index];
            var curve = wheel.mutationOverTimeWithoutGroun;
            // The curve's last key marks its end time.
            var max = curve.keys[curve.length - 1].time;
            if (max > timeWithoutGroundContactMax)
            {
                timeWithoutGroundContactMax = max;
            }
        }
    }

    [PunRPC]
    public override void Respawn(Vector3 position, Quaternion rotation, bool restoreLife)
    {
        base.Respawn(position, rotation, restoreLife);
        needShowRespawnEffect = true;
    }

    protected void ShowRespawnEffectIfNeed()
    {
        // The flag starts true, so the effect also plays the first frame the vehicle becomes
        // available.
        if (needShowRespawnEffect && IsAvailable)
        {
            EffectPoolDispatcher.GetFromPool(respawnEffect, MiddleBottomPoint.position, MiddleBottomPoint.rotation, true, MiddleBottomPoint, false);
            needShowRespawnEffect = false;
        }
    }

    protected override void MissedShootSoundPlay(Vector3 positionForPlay)
    {
        base.MissedShootSoundPlay(positionForPlay);

        if (hitTerrainSound)
            AudioDispatcher.PlayClipAtPosition(hitTerrainSound, positionForPlay);
    }

    protected override void PlayExplosionEffect()
    {
        EffectPoolDispatcher.GetFromPool(explosionPrefab, transform.position, transform.rotation);
    }

    public override bool CheckIsOnGround()
    {
        // Remote copies always count as grounded; only the owner relies on the contact counter.
        if (!IsMine)
            return true;
        return groundTouchCounter > 0;
    }

    protected override void OurVehicleTakeDamage()
    {
        // The voice cue fires only while the vehicle is available and armor remains above zero.
        if (IsAvailable && Armor > 0)
            damageTakenVoiceHandler.HandleEvent();
    }
}
