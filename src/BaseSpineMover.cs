/*
 * Abstract contract for turning a spine toward a target angle or by a fraction of its maximum
 * speed.
 */
using UnityEngine;

public abstract class BaseSpineMover : MonoBehaviour
{
    public abstract void RotationToValue(float targetRotationValue);
    public abstract float RotateOnProcentOfMaxRotationSpeed(float coeff);
    public abstract void ResetRotation();
    public abstract void SetRotationSpeed(float newRotationSpeed);
}
