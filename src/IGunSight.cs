using UnityEngine;

/// <summary>
/// A battle reticle: the target reticle on the aimed point of a target, the static one on the point
/// aimed at without a target. Positions are in the world.
/// </summary>
public interface IGunSight
{
    IProgressBar TargetLockedProgressBar { get; }

    void ShowTargetGunSight(Vector3 position, float distance);

    void ShowStaticGunSight(Vector3 position);

    void HideTargetGunSight();

    void HideStaticGunSight();
}
