/*
 * Abstract robot visual controller covering movement, leg and spine rotation, speed settings,
 * weapon shot points, weapon use, death and reset. Init is an empty hook for subclasses. Unless
 * overridden, each of the three weapon-use methods only logs an error saying the way to use the
 * weapon is not yet set.
 */
using UnityEngine;

public abstract class BaseMonoRobotVisualController : MonoBehaviour
{
    public virtual void Init()
    {
            
    }

    public abstract void MoveInDirection(Vector3 directionForMove);
    public abstract void FastRotateLegsInDirect(Vector3 needDirection, bool needRotateSpineInOtherSide = true);
    public abstract void RotateSpineToValue(float newDeltaRotate);
    public abstract float RotateSpine(float rotateCoeff);
    public abstract void SetMovePercentSpeed(float newMovePercentSpeed);
    public abstract void SetMoveSpeedInMetersPerSeconds(float newMoveSpeedInMetersPerSeconds);
    public abstract void SetLegRotationSpeed(float newRotationSpeed);
    public abstract Transform GetWeaponInRightHandShotPoint();
    public abstract Transform GetWeaponInLeftHandShotPoint();
    public abstract void SetSpineRotationSpeed(float newRotationSpeed);
    public abstract void BindSpineRotationSpeedToCamRotationSpeed(float camRotationSpeed, float percentagesOfCamSpeed);
    public virtual void UseRightWeapon()
    {
        Debug.LogError("Способ применения оружия еще не задан");
    }
        
    public virtual void UseLeftWeapon()
    {
        Debug.LogError("Способ применения оружия еще не задан");
    }
        
    public virtual void UseHeadWeapon()
    {
        Debug.LogError("Способ применения оружия еще не задан");
    }

    public abstract void Death();
    public abstract void ResetAllToDefault();
    /// <summary>
    /// Supplies the speed range that subclasses such as StandartRobotVisualController need before
    /// speed can be set in meters per second.
    /// </summary>
    public abstract void SetSpeedBorders(Battle.VehicleControllers.VehiclesComponents.RobotSpeedContainer robotSpeedContainer);
}
