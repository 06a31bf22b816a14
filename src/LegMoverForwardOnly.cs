/*
 * Drives a robot's legs for forward-only walking. MoveLegs turns the leg transform toward the
 * requested horizontal direction, by at most the rotation speed times the fixed time step. It then
 * switches the animator's forward move on or off and passes the move speed factor. While turning,
 * it sets the root motion controller's NeedMove flag, so root motion is applied only when the turn
 * still left is under MAX_ANGLE_FOR_ROTATION_WITH_MOVE. SetRotationPercentSpeed scales the base
 * speed that Awake stores, so it gives zero if called before Awake.
 */
using UnityEngine;
using Engine.PropertyDrawer;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.WWR_move;

public class LegMoverForwardOnly : BaseLegMover
{
    #region Параметры 
    public BaseRobotAnimator MainRobotAnimator;

    public Transform LegTransform;
    public Transform SpineTransform;

    public float MAX_ANGLE_FOR_ROTATION_WITH_MOVE = 90.0f;


    [SerializeField]
    [ReadOnlyField]
    private float _sotredRotationSpeed;
    [SerializeField]
    [ReadOnlyField]
    private float _rotationSpeed = 60.0f;
   
    [SerializeField]
    [ReadOnlyField]
    private Rigidbody _rigidbody;

    [Range(1.0f, 2.0f)]
    [SerializeField]
    [ReadOnlyField]
    private float _movePercentSpeed;

    IHaveRootMotionController _mainRobotAnimatorRootMotionController;
    #endregion


    #region Методы
    private void Awake()
    {
        _sotredRotationSpeed = _rotationSpeed;
        _mainRobotAnimatorRootMotionController = MainRobotAnimator.transform.root.GetComponentInChildren<IHaveRootMotionController>();
    }

    public override void MoveLegs(Vector3 moveDirect)
    {
        // Directions shorter than 0.2 count as standing still, so the legs neither turn nor start
        // the walk animation.
        bool isMoveForward = moveDirect.magnitude > 0.2f /*ignore shaking*/;

        if (isMoveForward)
        {
            // The step uses fixedDeltaTime, so it matches degrees per second only when MoveLegs
            // runs once per physics step.
            RotateTo(moveDirect, _rotationSpeed * Time.fixedDeltaTime, true);
        }

        if (isMoveForward)
        {
            MainRobotAnimator.MoveForwardOn();
        }
        else
        {
            MainRobotAnimator.MoveForwardOff();
        }

        MainRobotAnimator.SetMoveSpeed(_movePercentSpeed);
    }

    public override void SetMovePercentSpeed(float newMovePercentSpeed)
    {
        // Accepts 100 to 200 percent; out-of-range values are logged and clamped, and the stored
        // factor is 1.0 to 2.0, for example 150 gives 1.5.
        if(newMovePercentSpeed < 100.0f || newMovePercentSpeed > 200.0f)
        {
            Debug.LogError($"Некорректное значение скорость движения в процентах ({newMovePercentSpeed}), ожидалось [100; 200]");
            newMovePercentSpeed = Mathf.Clamp(newMovePercentSpeed, 100.0f, 200.0f);
        }

        _movePercentSpeed = newMovePercentSpeed / 100.0f;
    }

    public override void SetRotationPercentSpeed(float newRotationPercentSpeed)
    {
        // Scaling is quadratic: 50 percent gives 0.5 squared, a quarter of the stored speed, and
        // 200 percent gives four times it.
        newRotationPercentSpeed = newRotationPercentSpeed / 100;
        _rotationSpeed = _sotredRotationSpeed * newRotationPercentSpeed * newRotationPercentSpeed;
    }



    public override void SetRotationSpeed(float newRotationSpeed)
    {
        _rotationSpeed = newRotationSpeed;
    }


    public override void OldRotateTo(Vector3 needDirection, float maxStep = float.PositiveInfinity, bool needRotateSpineInOtherSide = true)
    {
        RotateTo(needDirection, maxStep, needRotateSpineInOtherSide);
    }

    private void RotateTo(Vector3 needDirection, float maxStep = float.PositiveInfinity, bool needRotateSpineInOtherSide = true/*? true spine rotate in other side*/)
    {
        Vector3 needWalkVectorFixed = (needDirection - Vector3.up * needDirection.y).normalized;

        Vector3 legForward = (LegTransform.forward - Vector3.up * LegTransform.forward.y).normalized;
        float startAngle = Vector3.Angle(needWalkVectorFixed, legForward);
        // Walking is allowed only if the angle left after this step is below the limit. For a
        // 100-degree turn with maxStep 6, 94 remains, so with the default 90 NeedMove becomes
        // false.
        _mainRobotAnimatorRootMotionController.GetRootMotionController().NeedMove = Mathf.Max(startAngle - maxStep, 0.0f) < MAX_ANGLE_FOR_ROTATION_WITH_MOVE;


        //smartRotate
        float step = Mathf.Min(startAngle, maxStep);
        // The turn is at most the remaining angle. Its sign is not known here, so the positive
        // direction is tried first.
        LegTransform.Rotate(Vector3.up, step, Space.World);
        if(needRotateSpineInOtherSide)
        {
            // The spine turns by the same step about its own X axis whenever the legs turn.
            SpineTransform.Rotate(Vector3.right, step, Space.Self);
        }

        legForward = (LegTransform.forward - Vector3.up * LegTransform.forward.y).normalized;
        float endAngle = Vector3.Angle(needWalkVectorFixed, legForward);
        // If the positive turn increased the angle, it went the wrong way. Rotating back by twice
        // the step gives the same step in the other direction, for the spine as well.
        if (endAngle > startAngle)
        {
            LegTransform.Rotate(Vector3.up, -step * 2, Space.World);
            if (needRotateSpineInOtherSide)
            {
                SpineTransform.Rotate(Vector3.right, -step * 2, Space.Self);
            }
        }
    }
    #endregion
}
