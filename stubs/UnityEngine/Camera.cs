// Stand-in for UnityEngine.Camera (Unity engine): a camera of the scene that can be switched on and off.
// Nothing is rendered, so no camera is ever the one rendering now (current).
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The camera rendering at this moment; only set inside rendering, so always null here.</summary>
        public static Camera current => null;

        /// <summary>The enabled cameras of the scene on active objects.</summary>
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(camera => camera.isActiveAndEnabled).ToArray();
    }
}
