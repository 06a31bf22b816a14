/*
 * Serializable record pairing a robot id with its minimum and maximum animation speeds, held in
 * CodeStage obscured types; the constructor takes min before max, the reverse of field order.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Battle.VehicleControllers.VehiclesComponents
{
    [Serializable]
    public struct RobotSpeedContainer
    {
        public ObscuredInt RobotId;
        public ObscuredFloat MaxAnimationSpeed;
        public ObscuredFloat MinAnimationSpeed;

        public RobotSpeedContainer(int robotId, float minAnimationSpeed, float maxAnimationSpeed)
        {
            RobotId = robotId;
            MinAnimationSpeed = minAnimationSpeed;
            MaxAnimationSpeed = maxAnimationSpeed;
        }
    }
}
