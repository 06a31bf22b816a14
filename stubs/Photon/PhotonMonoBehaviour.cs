// Stand-in for Photon.MonoBehaviour (Photon PUN 1.x, not served by any registry): the script base of
// networked objects, which finds the PhotonView on its GameObject.
using System.Linq;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        private PhotonView _photonView;

        /// <summary>
        /// The PhotonView on the same GameObject, found once. It stays readable in OnDestroy while the
        /// GameObject is being destroyed, as in Unity.
        /// </summary>
        public PhotonView photonView
        {
            get
            {
                if (ReferenceEquals(_photonView, null))
                {
                    _photonView = GetComponent<PhotonView>() ?? gameObject.components.OfType<PhotonView>().FirstOrDefault();
                }
                return _photonView;
            }
        }
    }
}
