/*
 * Lets a robot part leave its place in the robot hierarchy and follow only the body's position.
 * Awake records the starting parent and local pose. GoToFreeRotation reparents the part under a
 * shared group root; from then on, LateUpdate copies the body's position and leaves rotation free.
 * GoToHardPointInHierarchy puts the part back with its saved local pose.
 */
using UnityEngine;

/// <summary>
/// Скрипт без вложенности логики. стандартный
/// </summary>
public class MonoStandartRobotLogicHierarchy : BaseMonoLogicHierarchy
{
    #region For Test

    public bool WorkInUpdate;

    #endregion
    
    [Header("Body (leg)")]
    [SerializeField]
    private Transform _transformForPositionSynchronisation;
    [Header("Spine")]
    [SerializeField]
    private Transform _transformForRotationSynchronisation;
    
    protected Transform StartParentInRobotHierarchy;
    protected Vector3 StartLocalPosition;
    protected Quaternion StartLocalRotation;
    protected VehicleController OwnerVehicleController;

    private bool _isFree;

    private void Awake()
    {
        // The VehicleController is read from the body transform, so that object must carry one.
        OwnerVehicleController = _transformForPositionSynchronisation.GetComponent<VehicleController>();
        
        // Recorded in Awake, before any detaching, so the saved pose is the original attachment.
        RememberStartData();
    }
    
    private void LateUpdate()
    {
        Synchronisation();
    }

    public override void GoToFreeRotation()
    {
        _isFree = true;
        
        transform.SetParent(Common.RootForObjectGroups.RootForObjectGroups.GetRootForObjectInObjectGroup(Common.RootForObjectGroups.ObjectGroupType.RobotHierarchy));
    }

    public override void GoToHardPointInHierarchy()
    {
        _isFree = false;
        
        transform.SetParent(StartParentInRobotHierarchy);
        transform.localPosition = StartLocalPosition;
        // Local rotation is restored, so the part faces the way its parent faces now.
        transform.localRotation = StartLocalRotation;
    }

    public override void Synchronisation()
    {
        if (_isFree)
        {
            // If the body is gone, the part destroys itself; this != null uses Unity's check to
            // skip a component that is already destroyed.
            if (_transformForPositionSynchronisation == null)
            {
                if (this != null)
                {
                    Destroy(gameObject);
                }
                return;
            }
            
            if (!OwnerVehicleController.IsAvailable)
            {
                return;
            }
            
            transform.position = _transformForPositionSynchronisation.position; //поворот не ковыряем , он свободен
        }
    }

    private void RememberStartData()
    {
        StartParentInRobotHierarchy = transform.parent;
        StartLocalPosition = transform.localPosition;
        StartLocalRotation = transform.localRotation;
    }
}
