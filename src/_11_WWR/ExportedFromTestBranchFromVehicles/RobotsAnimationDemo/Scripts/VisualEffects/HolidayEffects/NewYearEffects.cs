/*
 * On Awake, shows or hides the holiday objects container according to GameData.isNewYear; the flag
 * is not checked again later.
 */
using UnityEngine;

namespace _11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.VisualEffects.HolidayEffects
{
    public class NewYearEffects : MonoBehaviour
    {
        [SerializeField] private GameObject _objectsContainer;

        private void Awake()
        {
            _objectsContainer.SetActive(GameData.isNewYear);
        }
    }
}
