/*
 * Turns a spine transform about its local left axis at a capped speed, while tracking the total
 * angle in _currentRotationValue. RotationToValue steps toward an absolute target along the
 * shorter path. RotateOnProcentOfMaxRotationSpeed turns by a signed fraction of the speed.
 * ResetRotation clears only the tracked angle, not the transform, so later targets count from the
 * current pose.
 */
using Engine.PropertyDrawer;
using UnityEngine;

public class StandartSpineMover : BaseSpineMover
{
    #region Параметры
    [Header("Transform для вращения")]
    [SerializeField]
    protected Transform Spine;

    [Header("Постоянная скорость поворота")]
    [SerializeField]
    [ReadOnlyField]
    protected float TurretRotationSpeed;

    private float _currentRotationValue;
    #endregion

    #region Методы
    public override void RotationToValue(float targetRotationValue)
    { 
        float deltaRotation = targetRotationValue - _currentRotationValue;
        float deltaRotationInAnotherSide = _currentRotationValue - targetRotationValue;
        // Both differences are wrapped into [-180, 180]. For current 10 and target 350, the first
        // gives 340 → -20 and the second -340 → 20; their sizes are equal, so -20 is kept.
        for (; deltaRotation > 180; deltaRotation -= 360) { }
        for (; deltaRotation < -180; deltaRotation += 360) { }

        for (; deltaRotationInAnotherSide > 180; deltaRotationInAnotherSide -= 360) { }
        for (; deltaRotationInAnotherSide < -180; deltaRotationInAnotherSide += 360) { }


        if (Mathf.Abs(deltaRotationInAnotherSide) < Mathf.Abs(deltaRotation))
        {
            deltaRotation = deltaRotationInAnotherSide;
        }


        float turretCurrentDeltaRotation = TurretRotationSpeed * Mathf.Sign(deltaRotation) * Time.deltaTime;

        // The step never overshoots: it is the smaller of the remaining angle and speed times
        // frame time, with the remaining angle's sign.
        float finalRotation = Mathf.Min(Mathf.Abs(deltaRotation), Mathf.Abs(turretCurrentDeltaRotation)) * Mathf.Sign(deltaRotation);
        RotateSpine(finalRotation);

        _currentRotationValue += finalRotation;
    }

    public override float RotateOnProcentOfMaxRotationSpeed(float coeff)
    {
        float turretCurrentDeltaRotation = TurretRotationSpeed * coeff * Time.deltaTime;
        RotateSpine(turretCurrentDeltaRotation);

        _currentRotationValue += turretCurrentDeltaRotation;
        return turretCurrentDeltaRotation;
    }

    public override void ResetRotation()
    {
        _currentRotationValue = 0;
    }

    public override void SetRotationSpeed(float newRotationSpeed)
    {
        TurretRotationSpeed = newRotationSpeed;
    }

    protected virtual void RotateSpine(float deltaRotation)
    {
        Spine.Rotate(Vector3.left, deltaRotation, Space.Self);
    }
    #endregion 
}
