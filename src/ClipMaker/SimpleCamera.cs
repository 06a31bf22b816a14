/*
 * Adapts a plain Unity Camera to ICameraAdapter. Turning it on disables the other cameras and
 * plays a PlayableDirector found on the same GameObject.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace ClipMaker
{
    public class SimpleCamera : ICameraAdapter
    {
        private Camera _camera;

        private PlayableDirector _playableDirector;

        public SimpleCamera(Camera cameraArg)
        {
            if (cameraArg != null)
            {
                _camera = cameraArg;

                _playableDirector = _camera.gameObject.GetComponent<PlayableDirector>();
            }
        }

        public bool Activity {
            get {
                if (_camera == null)
                {
                    return false;
                }
                return _camera.enabled;
            }
            set {
                // Changes are skipped when no camera was given, and also when this camera is
                // Camera.current, the camera rendering at that moment.
                if (_camera != null && Camera.current != _camera)
                {
                    if (value)
                    {
                        // Camera.allCameras lists the enabled cameras, including this one if it is
                        // already on; it is re-enabled just below.
                        foreach (Camera cam in Camera.allCameras)
                        {
                            cam.enabled = false;
                        }
                    }
                    _camera.enabled = value;

                    if (_playableDirector != null && value)
                    {
                        _playableDirector.Play();
                    }
                }
            }
        }

        public double DurationAnimation {
            get {
                if (_playableDirector == null)
                {
                    // Returns 0 when the GameObject has no PlayableDirector.
                    return 0;
                }
                return _playableDirector.duration;
            }
        }
    }
}
