/*
 * Serializable pair linking one robot id to one usual weapon type.
 */
using System;

namespace Battle.VehicleControllers.VehiclesComponents
{
    [Serializable]
    public class RobotWeaponBundle
    {
        public int RobotID;
        public UsualWeaponTypes WeaponType;
    }
}
