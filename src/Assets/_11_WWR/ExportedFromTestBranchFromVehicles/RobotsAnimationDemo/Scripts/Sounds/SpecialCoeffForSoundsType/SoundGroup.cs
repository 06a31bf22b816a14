namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds.SpecialCoeffForSoundsType
{
    public enum SoundGroup
    {
        /// <summary>
        /// None is 0; groups sit in blocks of hundreds, robot sounds in the 200s and the others in
        /// the 300s.
        /// </summary>
        None,

        // For sounds of vehicles robots
        RobotSteps = 200,
        RobotFallingInMoving = 201,
        RobotFallingInPredeath = 202,

        // For other sounds
        ExplosionAfterDeath = 300,
        UsualObjectCrushes = 301,
    }
}
