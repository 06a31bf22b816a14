/*
 * Wraps a Cinemachine virtual camera behind ICameraAdapter. Enabling it makes it the solo camera
 * and starts any PlayableDirector on the same GameObject.
 */
using Cinemachine;
using UnityEngine.Playables;

namespace ClipMaker
{
    public class CinemachineVirtualCameraAdapter : ICameraAdapter
    {
        private CinemachineVirtualCamera _camera;

        private PlayableDirector _playableDirector;

        public CinemachineVirtualCameraAdapter(CinemachineVirtualCamera cameraArg)
        {
            if (cameraArg != null)
            {
                _camera = cameraArg;
                // The director is optional; without one, DurationAnimation is 0 and nothing is
                // played.
                _playableDirector = _camera.gameObject.GetComponent<PlayableDirector>();
            }
        }

        /// <summary>
        /// Reads false whenever no camera was given.
        /// </summary>
        public bool Activity {
            get {
                if (_camera == null)
                {
                    return false;
                }
                return _camera.enabled;
            }
            set {
                // Setting false only disables the camera; CinemachineBrain.SoloCamera is left
                // pointing at it.
                if(_camera != null)
                {
                    _camera.enabled = value;
                    if (value)
                    {
                        //Указывает Cinemachine на эту камеру как на единственный экземпляр и игнорирует все остальные
                        CinemachineBrain.SoloCamera = _camera;

                        if(_playableDirector != null)
                        {
                            _playableDirector.Play();
                        }
                    }
                }
            }
        }

        public double DurationAnimation {
            get {
                if(_playableDirector == null)
                {
                    return 0;
                }
                // The duration of the director's playable asset, in seconds.
                return _playableDirector.duration;
            }
        }
    }
}
