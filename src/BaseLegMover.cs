/*
 * Abstract contract for leg movers: moving along a direction, turning toward one, and scaling
 * movement and rotation speed, with LegMoverForwardOnly as the shown implementation.
 */
using System;
using UnityEngine;

public abstract class BaseLegMover : MonoBehaviour
{
    public abstract void MoveLegs(Vector3 moveDirect);
    [Obsolete("Был добавлен в базовый класс для реализации одного из костылей, ныне не используемых (use MoveLegs для всякого рода передвижения)")]
    public abstract void OldRotateTo(Vector3 needDirection, float maxStep = float.PositiveInfinity, bool needRotateSpineInOtherSide = true);
    public abstract void SetMovePercentSpeed(float newMovePercentSpeed);
    public abstract void SetRotationPercentSpeed(float newRotationPercentSpeed);
    public abstract void SetRotationSpeed(float newRotationSpeed);
}
