// Stand-in for Cinemachine.Timeline (Cinemachine's Timeline support): a shot, the clip asset that names
// its virtual camera by an exposed reference, and the mixer behaviour of a camera track.
using UnityEngine;
using UnityEngine.Playables;

namespace Cinemachine.Timeline
{
    public class CinemachineShot : PlayableAsset
    {
        public ExposedReference<CinemachineVirtualCameraBase> VirtualCamera;
    }

    public class CinemachineMixer : PlayableBehaviour
    {
    }
}
