/*
 * Contract for any object able to hand out its RootMotionController instance.
 */
namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.WWR_move
{
    public interface IHaveRootMotionController
    {
        RootMotionController GetRootMotionController();
    }
}
