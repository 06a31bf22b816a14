/*
 * Editor helper that copies energy block mount points from original objects to their clones.
 * Ticking MarkForWork runs one pass in Update, which also runs in edit mode, and clears the flag.
 * For each pair it deletes the clone's existing point containers and instantiates copies of the
 * original's containers under the clone's parents of the same name. It then points the clone's
 * BodykitController slots at the copied children with matching names, and shares the original's
 * BlocksKitContainer. Containers are found by fixed names.
 */
using UnityEngine;

namespace TollsForEnergyBlocksAutoFill
{
    [System.Serializable]
    public class PairForCopy
    {
        public Transform Original;
        public Transform CloneForCopy;
    }

    [ExecuteInEditMode]
    public class EnergyBlocksAutoFill : MonoBehaviour
    {
        public PairForCopy[] PairsForCopy;
        
        [Space(20)]
        [Header("Включить")]
        public bool MarkForWork;

        private void Update()
        {
            if (MarkForWork)
            {
                // The flag is cleared first, so the copy runs once per tick of the box rather than
                // on every later Update.
                MarkForWork = false;

                for (int i = 0; i < PairsForCopy.Length; i++)
                {
                    Transform original = PairsForCopy[i].Original;
                    Transform copy = PairsForCopy[i].CloneForCopy;
                    // Old containers are removed first, so repeated runs do not stack duplicate
                    // point sets under the clone.
                    DeleteOldPoints(copy);

                    Transform onTank = original.FindInHierarchy("EnergyBlockPoints_WithShadows");
                    Transform onTankSpine = original.FindInHierarchy("EnergyBlockPoints_WithShadows_Spine");
                    Transform onTankBody = original.FindInHierarchy("EnergyBlockPoints_WithShadows_Body");

                    // Split spine and body containers are used only when both exist; otherwise the
                    // single container is copied, even if one split container is present.
                    Transform[] EnergyBlockPoints = (onTankSpine == null || onTankBody == null) ? new Transform[] { onTank } : new Transform[] { onTankSpine, onTankBody };
                    Transform[] COPYEnergyBlockPoints = new Transform[EnergyBlockPoints.Length];
                    for (int j = 0; j < EnergyBlockPoints.Length; j++)
                    {
                        var localPlacingPoint = EnergyBlockPoints[j];
                        string localObjectName = localPlacingPoint.name;
                        var localPos = localPlacingPoint.localPosition;
                        var localRot = localPlacingPoint.localRotation;
                        string localParentName = localPlacingPoint.parent.name;
                        // Name, local pose and parent name are read before instantiating.
                        // Instantiate appends a clone suffix to the name, so the name and local
                        // pose are set again after reparenting.
                        var backup = Instantiate(localPlacingPoint.gameObject, Vector3.zero, Quaternion.identity);

                        var copyParent = copy.FindInHierarchy(localParentName);
                        backup.transform.SetParent(copyParent);
                        backup.name = localObjectName;
                        backup.transform.localPosition = localPos;
                        backup.transform.localRotation = localRot;

                        COPYEnergyBlockPoints[j] = backup.transform;
                    }

                    BodykitController originalController = original.GetComponent<BodykitController>();
                    BodykitController copyController = copy.GetComponent<BodykitController>();

                    // Each slot is looked up by the original slot's name across the copied
                    // containers, and the first match wins, so those names need to be unique.
                    copyController.PointForCenterBlock = FindInObjects(COPYEnergyBlockPoints, originalController.PointForCenterBlock.name);

                    copyController.PointForRightBlock = FindInObjects(COPYEnergyBlockPoints, originalController.PointForRightBlock.name);

                    copyController.PointForLeftBlock = FindInObjects(COPYEnergyBlockPoints, originalController.PointForLeftBlock.name);
                    // Optional slots stay null on the clone when they are unset on the original.
                    if(originalController.PointForSoloBlock != null)
                    {
                        copyController.PointForSoloBlock = FindInObjects(COPYEnergyBlockPoints, originalController.PointForSoloBlock.name);
                    } else
                    {
                        copyController.PointForSoloBlock = null;
                    }
                    if (originalController.PointForRightBlockDual != null)
                    {
                        copyController.PointForRightBlockDual = FindInObjects(COPYEnergyBlockPoints, originalController.PointForRightBlockDual.name);
                    } else
                    {
                        copyController.PointForRightBlockDual = null;
                    }
                    if (originalController.PointForLeftBlockDual != null)
                    {
                        copyController.PointForLeftBlockDual = FindInObjects(COPYEnergyBlockPoints, originalController.PointForLeftBlockDual.name);
                    } else
                    {
                        copyController.PointForLeftBlockDual = null;
                    }

                    // The kit container is assigned by reference, so both controllers point at the
                    // same object.
                    copyController.BlocksKitContainer = originalController.BlocksKitContainer;
                }

                Debug.LogError("Произведено автозаполнение");
            }

        }

        /// <summary>
        /// Returns the first transform named objName under the given roots, searched in array
        /// order, or null if none has it.
        /// </summary>
        private Transform FindInObjects(Transform[] transformsForFinding, string objName)
        {
            for (int i = 0; i < transformsForFinding.Length; i++)
            {
                Transform potentialTransform = transformsForFinding[i].FindInHierarchy(objName);
                if(potentialTransform != null)
                {
                    return potentialTransform;
                }
            }
            return null;
        }

        private void DeleteOldPoints(Transform rootOfCopy)
        {
            Transform onTank = rootOfCopy.FindInHierarchy("EnergyBlockPoints_WithShadows");
            Transform onTankSpine = rootOfCopy.FindInHierarchy("EnergyBlockPoints_WithShadows_Spine");
            Transform onTankBody = rootOfCopy.FindInHierarchy("EnergyBlockPoints_WithShadows_Body");

            // DestroyImmediate is used because Destroy is deferred and not allowed in edit mode,
            // where this tool runs.
            if (onTank != null) { DestroyImmediate(onTank.gameObject); }
            if (onTankSpine != null) { DestroyImmediate(onTankSpine.gameObject); }
            if (onTankBody != null) { DestroyImmediate(onTankBody.gameObject); }
        }

    } 
}
