using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.WWR_move
{
    //SRP (single responsibility principle)
    // Данный класс отсеивает "лишние" вызовы root motion (например, при определенных ситуациях), которые приводят к странному дерганью физики.
    public class RootMotionController
    {
        private readonly Animator _animatorForControl;

        public RootMotionController(Animator animatorForControl)
        {
            _animatorForControl = animatorForControl;
        }

        public bool IsMine { private get; set; }
        public bool NeedMove { private get; set; }
        public void UpdateValue()
        {
            // Root motion applies only when both flags are true; the flags take effect only when
            // this is called.
            _animatorForControl.applyRootMotion = IsMine && NeedMove;
        }
        
    }

}
