// Stand-in for UnityEngine.Camera (Unity engine): no image is made; its projection is real. A camera
// looks along its transform's forward (+z); a perspective camera by its vertical field of view, an
// orthographic one by its half height (orthographicSize), both with the width-to-height aspect.
// Camera.main is the first enabled camera tagged "MainCamera"; nothing is rendered, so no camera is
// ever the one rendering now (current).
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        /// <summary>Degrees, vertical.</summary>
        public float fieldOfView { get; set; } = 60f;

        public float aspect { get; set; } = 16f / 9f;

        public static Camera main =>
            PlayerLoop.SceneObjects().Where(go => go.activeInHierarchy && go.tag == "MainCamera")
                .Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled);

        /// <summary>x and y from 0 to 1 across the view, z the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeightAt(local.z);
            return new Vector3(0.5f + local.x / (halfHeight * aspect) * 0.5f, 0.5f + local.y / halfHeight * 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAt(position.z);
            var local = new Vector3((position.x - 0.5f) * 2f * halfHeight * aspect, (position.y - 0.5f) * 2f * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        private float HalfHeightAt(float distance) =>
            orthographic ? orthographicSize : distance * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        /// <summary>The camera rendering at this moment; only set inside rendering, so always null here.</summary>
        public static Camera current => null;

        /// <summary>The enabled cameras of the scene on active objects.</summary>
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(camera => camera.isActiveAndEnabled).ToArray();
    }
}
