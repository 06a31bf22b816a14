/*
 * Contract for an object that reports ground contact, keeps a settable skidmark-point flag, and
 * returns a ground hit point and normal through a Try method with out parameters.
 */
using UnityEngine;

public interface ISkidmarksHittable
{
    bool HasSkidmarksPoint { get; set; }
    bool IsHitGround { get; }
    bool TryGetGroundTouchHit(out Vector3 hitPoint, out Vector3 hitNormal);
}
