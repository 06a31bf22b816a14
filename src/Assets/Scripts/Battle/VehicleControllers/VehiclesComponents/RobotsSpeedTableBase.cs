/*
 * Abstract asset type through which callers look up a robot's speed data by id, whatever the
 * storage.
 */
using Battle.VehicleControllers.VehiclesComponents;
using UnityEngine;

namespace Assets.Scripts.Battle.VehicleControllers.VehiclesComponents
{
    public abstract class RobotsSpeedTableBase : ScriptableObject
    {
        public abstract RobotSpeedContainer GetRobotSpeedData(int robotId);
    }
}
