/*
 * Copies a target transform's position onto this object, axis by axis, at a time picked by
 * _synchronisationType. Each Unity callback calls Synchronise only for its matching setting. None
 * and ForCustomSyncCallsOnly therefore leave the object still unless another script calls
 * Synchronise. SetTarget can swap the target at run time.
 */
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LogicHierarchy.Synchronisation;
using UnityEngine;

/// <summary>
/// Скрипт для синхронизации позиции
/// </summary>
public class SynchronisePosition : MonoBehaviour, IPositionSynchroniser
{
    /// <summary>
    /// AwakeAndUpdate syncs once in Awake and then in every Update.
    /// </summary>
    private enum SynchronisationType
    {
        None,
        AwakeAndUpdate,
        AwakeOnly,
        Update,
        LateUpdate,
        FixedUpdate,
        ForCustomSyncCallsOnly = 99
    }

    private enum PositionSynchroniseMoveType
    {
        None,
        Teleport,
        SmoothWithTime,
    }

    [Header("Когда синхронизировать")]
    [SerializeField] private SynchronisationType _synchronisationType;
    [Header("Объект для синхронизации")]
    [SerializeField] private Transform _transformForSynchronisation;
    [Header("Как синхронизировать")]
    [SerializeField] private PositionSynchroniseMoveType _moveType = PositionSynchroniseMoveType.Teleport;
    [Header("По каким осям синхронизировать")]
    [SerializeField] private bool _xAxisSynchronisation = true;
    [SerializeField] private bool _yAxisSynchronisation = true;
    [SerializeField] private bool _zAxisSynchronisation = true;

    private void Awake()
    {
        if (_synchronisationType == SynchronisationType.AwakeOnly ||
            _synchronisationType == SynchronisationType.AwakeAndUpdate)
        {
            Synchronise();
        }
    }

    private void Update()
    {
        if (_synchronisationType == SynchronisationType.AwakeAndUpdate ||
            _synchronisationType == SynchronisationType.Update)
        {
            Synchronise();
        }
    }

    private void LateUpdate()
    {
        if (_synchronisationType == SynchronisationType.LateUpdate)
        {
            Synchronise();
        }
    }

    private void FixedUpdate()
    {
        if (_synchronisationType == SynchronisationType.FixedUpdate)
        {
            Synchronise();
        }
    }

    public void Synchronise()
    {
        // Without a target this does nothing, so it may run every frame before SetTarget is
        // called.
        if (_transformForSynchronisation == null)
        {
            return;
        }
        
        // Disabled axes keep this object's own coordinate: a target at (3, 7, 2) and an own
        // position of (0, 1, 0) with y off give (3, 1, 2).
        var newPos = Vector3.zero;
        newPos += Vector3.right *
                  (_xAxisSynchronisation ? _transformForSynchronisation.position.x : transform.position.x);
        newPos += Vector3.up *
                  (_yAxisSynchronisation ? _transformForSynchronisation.position.y : transform.position.y);
        newPos += Vector3.forward *
                  (_zAxisSynchronisation ? _transformForSynchronisation.position.z : transform.position.z);

        switch (_moveType)
        {
            case PositionSynchroniseMoveType.SmoothWithTime:
                transform.position = newPos;
                break;
            case PositionSynchroniseMoveType.Teleport:
            default:
                transform.position = newPos;
                break;
        }
    }

    /// <summary>
    /// Replaces the target for every later Synchronise call; null makes those calls do nothing.
    /// </summary>
    public void SetTarget(Transform newTarget)
    {
        _transformForSynchronisation = newTarget;
    }
}
