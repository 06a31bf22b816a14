/*
 * Asset holding an editable array of robot id to weapon type pairs.
 */
using UnityEngine;

namespace Battle.VehicleControllers.VehiclesComponents
{
    public class RobotToWeaponTypeMap : ScriptableObject
    {
        public RobotWeaponBundle[] robotsWeaponMap = new RobotWeaponBundle[20];
    }
}
