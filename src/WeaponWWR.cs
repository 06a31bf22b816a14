/*
 * Base weapon component. Init finds the owning VehicleController above it and reports the weapon
 * type for the right or left hand. Shot starts a shell, then a muzzle effect, then a sound. Init
 * must run before Shot, since each step reads the owner. The shell waits on the shell pool
 * asynchronously, so it may activate after the effect and sound.
 */
using UnityEngine;

[System.Serializable]
public class WeaponWWR : MonoBehaviour
{
    #region Параметры

    [Header("Логические параметры для воспроизведения выстрела")]
    public UsualWeaponTypes type;
    public WeaponHand hand;
    public Transform shotPoint;

    [Header("Эффект при выстреле")]
    [SerializeField]
    protected GameObject ShotVisualEffect;

    [Header("Звуки при выстреле")]
    [SerializeField]
    protected AudioClip[] ShotSounds;

    [Header("Снаряд, который использовать")]
    [SerializeField]
    protected Shell ShellOrigin;
    protected VehicleController _ownerVehicle;



    #endregion



    #region Методы
    public void Init()
    {
        _ownerVehicle = transform.GetComponentInParent<VehicleController>();

        // Only Right and Left report a type; any other hand value leaves the vehicle unchanged.
        switch (hand)
        {
            case WeaponHand.Right:
                _ownerVehicle.SetRightWeaponType(type);
                break;
            case WeaponHand.Left:
                _ownerVehicle.SetLeftWeaponType(type);
                break;
        }
    }

    public void Shot()
    {
        CreateAndActivateShell();
        DrawVisualEffectAfterShot();
        PlayShotSounds();
    }

    protected virtual async void CreateAndActivateShell()
    {
        // Aims at the vehicle's target if one is aimed; otherwise at a point 25 units ahead of
        // this barrel along the vehicle's shot direction.
        Vector3 targetPosition = _ownerVehicle.TargetAimed ? _ownerVehicle.TargetPosition : shotPoint.position + _ownerVehicle.ShotPoint.forward * 25;

        Debug.DrawLine(shotPoint.position, targetPosition, _ownerVehicle.TargetAimed ? Color.green : Color.blue, duration: 3.5f);
        var localShell = await ShellPoolManager.GetShell(ShellOrigin, shotPoint.position, Quaternion.LookRotation((targetPosition - shotPoint.position).normalized,shotPoint.up));

        localShell.Activate(_ownerVehicle, _ownerVehicle.data.attack, _ownerVehicle.HitMask);
    }

    protected virtual void DrawVisualEffectAfterShot()
    {
        EffectPoolDispatcher.GetFromPool(ShotVisualEffect, shotPoint.position, shotPoint.rotation, parent: shotPoint);
    }

    protected virtual void PlayShotSounds()
    {
        PlayShotSound();
    }

    protected void PlayShotSound()
    {
        AudioDispatcher.PlayClipAtPosition(ShotSounds.GetRandomItem(), shotPoint.position);
    }
    #endregion
}
