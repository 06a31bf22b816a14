/*
 * Fixed volume multipliers for kinds of sound. Collision sounds pass COLLISION_VOLUME_COEFF to
 * AudioDispatcher.PlayClipAtPosition.
 */
namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds.SpecialCoeffForSoundsType
{
    public static class HardCodeVolumeCoeffs
    {
        public static float FALL_VOLUME_COEFF = 1.5f;
        public static float PREDEATH_VOLUME_COEFF = 1.7f;
        public static float COLLISION_VOLUME_COEFF = 1.3f;
        public static float EXPLOSION_VOLUME_COEFF = .5f;
    }
}
