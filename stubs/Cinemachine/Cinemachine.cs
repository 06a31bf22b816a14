// Stand-in for Cinemachine (Unity's camera package, namespace Cinemachine): virtual cameras with their
// names, and the brain's solo camera, the one that overrides all others while it is set.
using UnityEngine;

namespace Cinemachine
{
    public interface ICinemachineCamera
    {
        string Name { get; }
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour, ICinemachineCamera
    {
        /// <summary>The camera's name: its GameObject's.</summary>
        public string Name => name;
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
    }

    public class CinemachineBrain : MonoBehaviour
    {
        /// <summary>While set, this camera is the only one shown, whatever the others' priorities.</summary>
        public static ICinemachineCamera SoloCamera { get; set; }
    }
}
