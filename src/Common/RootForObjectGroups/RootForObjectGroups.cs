/*
 * Keeps one scene-wide set of parent Transforms for spawned objects, sorted by group. The first
 * instance to wake registers in a static field; later ones log an error and deactivate, and only
 * the registered one clears it on destroy. The static getter returns null before registration and
 * falls back to the standard root when a group's root is unassigned.
 */
using UnityEngine;

namespace Common.RootForObjectGroups
{
    public class RootForObjectGroups : MonoBehaviour
    {
        [SerializeField] Transform RootForObjectsOfTypeStandart;
        [SerializeField] Transform RootForObjectsOfTypeShell;
        [SerializeField] Transform RootForObjectsOfTypeMover;
        [SerializeField] Transform RootForObjectsOfTypeRobotHierarchy;
        [SerializeField] Transform RootForObjectsOfTypeInterfaceIndicator;

        /// <summary>
        /// Shared by Awake, OnDestroy and the getter.
        /// </summary>
        static RootForObjectGroups instance = null;

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                Debug.LogError($"{gameObject.name} There are more than one EffectPoolDispatcher on the scene");
                gameObject.SetActive(false);
            }
        }

        void OnDestroy()
        {
            // Keeps a rejected duplicate's destruction from clearing the live registration.
            if (instance != this)
                return;

            instance = null;
        }

        public static Transform GetRootForObjectInObjectGroup(ObjectGroupType objectGroupType = ObjectGroupType.Standart)
        {
            if(instance == null)
                return null;

            // Example: a Mover request with no Mover root assigned gets the standard root, as does
            // any type without its own case.
            switch (objectGroupType)
            {
                case ObjectGroupType.Shell:
                    return instance.RootForObjectsOfTypeShell != null ? instance.RootForObjectsOfTypeShell : instance.RootForObjectsOfTypeStandart;
                case ObjectGroupType.Mover:
                    return instance.RootForObjectsOfTypeMover != null ? instance.RootForObjectsOfTypeMover : instance.RootForObjectsOfTypeStandart;
                case ObjectGroupType.RobotHierarchy:
                    return instance.RootForObjectsOfTypeRobotHierarchy != null ? instance.RootForObjectsOfTypeRobotHierarchy : instance.RootForObjectsOfTypeStandart;
                default:
                    return instance.RootForObjectsOfTypeStandart;
            }
        }
    }
}
