/*
 * Detects when the locally owned vehicle leaves the ground and drives a fall state. Each
 * FixedUpdate records in a ValueTimer whether vertical velocity is above -0.5. While it is not,
 * the vehicle is pushed down, and once that has lasted over 0.25 s, a capsule overlap below the
 * body collider decides isOnGround. Leaving the ground starts one async loop that turns off the
 * leg move system, starts the falling animation and adds gravity each frame. When grounded again,
 * the loop reverses those steps and plays a landing sound.
 */
using System;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds;
using UniRx;
using UnityEngine;
using SpecialCoeffForSoundsType = Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds.SpecialCoeffForSoundsType;
using Random = System.Random;

public class FallController : MonoBehaviour
{
    private const float RAYCAST_LENGTH = 100;
    private const float FALLING_VELOCITY_THRESHOLD_Y = -0.5f;
    private const float FALLING_DURATION_THRESHOLD = 0.25f;
    
    private const float COLLIDER_FOR_FINDING_SCALE = 0.85f; 

    [SerializeField]
    private SphereCollider _mainBodyCollider;
    [SerializeField] 
    private VehicleController _vehicleController;
    [SerializeField] 
    private BaseRobotAnimator _robotAnimator;

    [SerializeField] 
    private float _groundFindingDistance = 1.5f;

    [SerializeField]
    private float _fastFallCoeff = 2.5f;
    
    [SerializeField] 
    private LayerMask _groundCheckLayerMask;
    
    [SerializeField] 
    private Rigidbody _rigidbody;

    [SerializeField] 
    private LandingSoundsLibrary _landingSoundsLibrary;
    
    private bool isFalling;
    private bool isOnGround = true;
    private ValueTimer<bool> velocityPeakTimer;

    private Vector3 HiPointPos
    {
        get { return _mainBodyCollider.transform.position + _mainBodyCollider.center; }
    }
    
    private Vector3 LowPointPos
    {
        get
        {
            return _mainBodyCollider.transform.position + _mainBodyCollider.center
                                                        + Vector3.down * _groundFindingDistance;

        }
    }

    /// <summary>
    /// Shrinks the search capsule to 85% of the body radius, so a radius of 1 searches with 0.85.
    /// </summary>
    private float FindColliderRadius
    {
        get
        {
            return _mainBodyCollider.radius * COLLIDER_FOR_FINDING_SCALE;
        }
    }

    /// <summary>
    /// A VehicleController not set in the inspector is taken from this object, then from its
    /// parents.
    /// </summary>
    private void Awake()
    {
        if (_vehicleController == null)
        {
            _vehicleController = GetComponent<VehicleController>();
        }
        if (_vehicleController == null)
        {
            _vehicleController = GetComponentInParent<VehicleController>();
        }
    }

    private void FixedUpdate()
    {
        if (!_vehicleController.IsMine)
        {
            return;
        }

        UpdateIsOnGround();

        // isFalling stops a second Falling loop from starting while one is still running.
        if (!isOnGround && !isFalling)
        {
            Falling();
        }
    }
    
    private void UpdateIsOnGround()
    {
        // The timer's change time moves only when this flag flips, so it tracks how long the
        // vehicle has stayed above or below the threshold.
        velocityPeakTimer.SetValue(_rigidbody.velocity.y > FALLING_VELOCITY_THRESHOLD_Y);
        var velocityPeakValue = velocityPeakTimer.GetValue();
        
        if (!velocityPeakValue)
        {
            FastShiftDown();
        }

        if (!velocityPeakValue)
        {
            // CheckChangedDuring turns false once the last flip is more than 0.25 s old; for
            // example, dropping below -0.5 at 10.0 s lets the ground test run from just after
            // 10.25 s.
            if (!velocityPeakTimer.CheckChangedDuring(FALLING_DURATION_THRESHOLD))
            {
                if (CheckGroundIsFarEnough())
                {
                    Debug.DrawLine(transform.position, transform.position + Vector3.right * 1, Color.red, 10);
                    isOnGround = false;
                }
                else
                {
                    Debug.DrawLine(transform.position, transform.position + Vector3.right * 1, Color.green, 10);
                    isOnGround = true;
                }
            }
            
        }
        else
        {
            // Any vertical speed above the threshold counts as grounded, which also ends a running
            // Falling loop.
            isOnGround = true;
        }
    }

    private async void Falling()
    {
        StartFalling();
        
        // The loop depends on FixedUpdate to set isOnGround back to true, and it yields one frame
        // per pass through UniRx.
        while (!isOnGround)
        {
            // This force is in addition to any gravity the rigidbody already applies.
            _rigidbody.AddForce(Physics.gravity);
            await Observable.NextFrame();
        }
        
        EndFalling();
    }

    private bool CheckGroundIsFarEnough()
    {
        
        // The ground counts as far enough only when no collider in the layer mask overlaps the
        // capsule.
        return Physics.OverlapCapsule(HiPointPos, LowPointPos, FindColliderRadius, _groundCheckLayerMask).Length == 0;
    }

    private void StartFalling()
    {
        isFalling = true;
        _vehicleController.LegMoveSystemIsOn = false;
        _robotAnimator.StartFalling();
    }

    private void EndFalling()
    {
        isFalling = false;
        _vehicleController.LegMoveSystemIsOn = true;
        _robotAnimator.EndFalling();
        PlayLandingSound();
    }

    private void PlayLandingSound()
    {
        AudioDispatcher.PlayClipAtPosition(_landingSoundsLibrary.GetClipForPlayingByVehicleClass(_vehicleController.VehicleClass), 
                                transform.position, 
                                SpecialCoeffForSoundsType.HardCodeVolumeCoeffs.FALL_VOLUME_COEFF,
                                transform);
    }

    /// <summary>
    /// Runs from FixedUpdate, where Time.deltaTime equals the fixed step, so a coefficient of 2.5
    /// moves the vehicle 0.05 units per 0.02 s step.
    /// </summary>
    private void FastShiftDown()
    {
        //велосити из RB не работает
        _vehicleController.transform.position += Vector3.down * (_fastFallCoeff * Time.deltaTime);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 0.96f, 0.016f, 0.2f);
        Gizmos.DrawSphere(HiPointPos, FindColliderRadius);
        Gizmos.DrawSphere(LowPointPos, FindColliderRadius);
    }
}
