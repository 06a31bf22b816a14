/*
 * On Awake, sets PhotonNetwork.sendRate, the number of sends per second, to the Inspector value,
 * which is 100 by default.
 */
using UnityEngine;

namespace _11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo
{
    public class PhotonNetworkRateController : MonoBehaviour
    {
        [SerializeField]
        private int _needRate = 100;

        private void Awake()
        {
            SetPhotonNetworkRate();
        }

        private void SetPhotonNetworkRate()
        {
            PhotonNetwork.sendRate = _needRate;
        }
    }
}
