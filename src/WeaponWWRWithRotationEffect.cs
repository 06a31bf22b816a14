/*
 * Weapon for streak fire. Besides the base muzzle effect, it spawns a rotating streak effect aimed
 * at the target and can play several sounds per shot. After each streak effect it schedules one
 * delayed follow-up effect. The overheat variant is chosen when heating is at least 0.8 and the
 * reload time meets its window; otherwise the normal one plays if the reload time meets the normal
 * window.
 */
using System.Collections;
using UnityEngine;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Weapons;

public class WeaponWWRWithRotationEffect : WeaponWWR
{
    private const float DistanceForIntersectionShellEffect = 100.0f;
    private const float WeaponHeatingFractionForPlaySpecificEffect = 0.8f;
    #region Параметры

    [Space(20)]
    [Header("Эффект стрельбы очередью")]
    [SerializeField]
    private GameObject _shotVisualEffectWithRotation;

    [Header("Обычный эффект после очереди")]
    [SerializeField]
    private EffectAfterShotStreak _effectsAfterStreakNormal;

    [Header("Эффект после очереди при перегреве орудия (~80%)")]
    [SerializeField]
    private EffectAfterShotStreak _effectsAfterStreakInOverheat;

    [Header("Звуки последнего выстрела")]
    public AudioClip[] LastShotSounds;

    [SerializeField]
    private int _shotSoundsQuantity = 1;
    [SerializeField]
    private float _shotSoundsInterval = 0.2f;
    #endregion



    #region Методы

    protected override void DrawVisualEffectAfterShot()
    {
        base.DrawVisualEffectAfterShot();
        DrawVisualEffectWithRotation();
    }

    protected override void PlayShotSounds()
    {
        // A single sound plays at once; more run in a coroutine spaced by _shotSoundsInterval.
        if (_shotSoundsQuantity > 1)
        {
            StartCoroutine(PlayStreakOfShotSounds());
        } else
        {
            PlayShotSound();
        }

    }

    private IEnumerator PlayStreakOfShotSounds()
    {
        int shotsPlayed = 0;
        while (shotsPlayed < _shotSoundsQuantity)
        {
            // The final sound of the streak uses the last-shot clips: quantity 3 gives normal,
            // normal, last, 0.2 s apart by default.
            if (shotsPlayed == _shotSoundsQuantity-1)
            {
                PlayLastShotSound();
            } else
            {
                PlayShotSound();
            }
            shotsPlayed++;
            yield return new WaitForSeconds(_shotSoundsInterval);
        }
    }

    private void DrawVisualEffectWithRotation()
    {
        // The effect spawns 2 units ahead of the barrel along the vehicle's shot direction.
        Vector3 positionForSpawnEffect = shotPoint.position + _ownerVehicle.ShotPoint.forward * 2;
        var localEffect = EffectPoolDispatcher.GetFromPool(_shotVisualEffectWithRotation, positionForSpawnEffect,
                                                           _ownerVehicle.TargetAimed ? 
                                                           Quaternion.LookRotation((_ownerVehicle.TargetPosition - positionForSpawnEffect).normalized, shotPoint.up) : _ownerVehicle.ShotPoint.rotation, true, _ownerVehicle.ShotPoint, false);
        // The effect looks at the aimed target, or, without one, at a point
        // DistanceForIntersectionShellEffect (100) units ahead.
        localEffect.GetComponent<EffectMover>().SetPointForLook(_ownerVehicle.TargetAimed ? _ownerVehicle.TargetPosition : 
            shotPoint.position + _ownerVehicle.ShotPoint.forward * DistanceForIntersectionShellEffect);

        InvokeVisualEffectAfterShotStreak();
    }
    protected void PlayLastShotSound()
    {
        // Falls back to the normal shot clips when no last-shot clips are set.
        AudioDispatcher.PlayClipAtPosition(LastShotSounds.Length > 0 ? LastShotSounds.GetRandomItem() : ShotSounds.GetRandomItem(), shotPoint.position);
    }
    private void InvokeVisualEffectAfterShotStreak()
    {
        // A missing normal effect also disables the overheat effect.
        if (_effectsAfterStreakNormal.VisualEffectAfterShotStreak == null)
        {
            return;
        }
        // Both checks read the weapon for the vehicle's DefaultShellType. For example, heating
        // 0.85 with a reload of 1.0 s and an overheat window of 0.5 picks the overheat effect.
        if (_effectsAfterStreakInOverheat.VisualEffectAfterShotStreak != null && _ownerVehicle.weapons[_ownerVehicle.DefaultShellType].HeatingProgress >= WeaponHeatingFractionForPlaySpecificEffect &&
            _ownerVehicle.weapons[_ownerVehicle.DefaultShellType].ReloadingTimeSeconds >= _effectsAfterStreakInOverheat.MinTimeIntervalForEffectAfterShotStreakPlaying)
        {
            // Invoke takes the method name as a string, so renaming PlayOverheatedEffect or
            // PlayNormalEffect breaks the call only at run time.
            Invoke("PlayOverheatedEffect", _effectsAfterStreakInOverheat.TimeAfterStartShotStreakForAfterShotStreakEffectPlaying);
        } else if(_ownerVehicle.weapons[_ownerVehicle.DefaultShellType].ReloadingTimeSeconds >= _effectsAfterStreakNormal.MinTimeIntervalForEffectAfterShotStreakPlaying)
        {
            Invoke("PlayNormalEffect", _effectsAfterStreakNormal.TimeAfterStartShotStreakForAfterShotStreakEffectPlaying);
        }
    }
    private void PlayNormalEffect()
    {
        EffectPoolDispatcher.GetFromPool(_effectsAfterStreakNormal.VisualEffectAfterShotStreak, shotPoint.position, shotPoint.rotation, parent: shotPoint);
    }  
    private void PlayOverheatedEffect()
    {
        EffectPoolDispatcher.GetFromPool(_effectsAfterStreakInOverheat.VisualEffectAfterShotStreak, shotPoint.position, shotPoint.rotation, parent: shotPoint);
    }

    #endregion
}
