/*
 * Component storing a shield point object and shield size vector for other code.
 */
using UnityEngine;

namespace Battle.VehicleControllers.VehiclesComponents
{
    public class ShieldPointInfo : MonoBehaviour
    {
        public GameObject ShieldPoint;
        public Vector3 ShieldSize;
    }
}
