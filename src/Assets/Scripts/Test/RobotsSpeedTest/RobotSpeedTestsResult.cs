using Battle.VehicleControllers;

namespace Assets.Scripts.Test.RobotsSpeedTest
{
    /// <summary>
    /// The result of a robot's speed test: the prefab tested and its average speeds at the slowest and
    /// the fastest walk, in metres per second.
    /// </summary>
    public class RobotSpeedTestsResult
    {
        public RobotController robot;
        public double minSpeedAverage;
        public double maxSpeedAverage;
    }
}
