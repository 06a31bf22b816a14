/*
 * Tilts an ankle to follow the ground. Each frame it casts a ray down at a front and a back check
 * point. When only one ray hits the checked layers, it rotates the transform about its local Z
 * axis at RotateSpeed degrees per second, in the direction given by which ray hit.
 */
using UnityEngine;

public class LegAnkleController : MonoBehaviour
{
    #region Параметры
    /// <summary>
    /// Rays start this far above each check point so ground slightly above the foot is still found;
    /// the cast length adds it back, so each ray ends CheckDistance below its point.
    /// </summary>
    private const float UP_DISTANCE_FOR_CHECK = 0.5f;

    public Transform CheckPointFront;
    public Transform CheckPointBack;
    public LayerMask CheckLayer;

    public float RotateSpeed = 10;
    public float CheckDistance = 0.2f;
    #endregion




    #region Методы

    private void Update()
    {
        bool frontIsFinded = Physics.Raycast(CheckPointFront.position + Vector3.up * UP_DISTANCE_FOR_CHECK, Vector3.down, UP_DISTANCE_FOR_CHECK + CheckDistance, CheckLayer);
        bool backIsFinded = Physics.Raycast(CheckPointBack.position + Vector3.up * UP_DISTANCE_FOR_CHECK, Vector3.down, UP_DISTANCE_FOR_CHECK + CheckDistance, CheckLayer);

        if (frontIsFinded && !backIsFinded)
        {
            transform.Rotate(Vector3.back * Time.deltaTime * RotateSpeed);
        }
       
        if (!frontIsFinded && backIsFinded)
        {
            transform.Rotate(Vector3.forward * Time.deltaTime * RotateSpeed);
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.gray;
        Gizmos.DrawLine(CheckPointFront.position + Vector3.up * UP_DISTANCE_FOR_CHECK, CheckPointFront.position + Vector3.down * CheckDistance);
        Gizmos.DrawLine(CheckPointBack.position + Vector3.up * UP_DISTANCE_FOR_CHECK, CheckPointBack.position + Vector3.down * CheckDistance);
    }
    #endregion
}
