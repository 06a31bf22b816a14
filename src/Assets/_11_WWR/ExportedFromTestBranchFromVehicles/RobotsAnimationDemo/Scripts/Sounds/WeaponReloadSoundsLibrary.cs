/*
 * Asset of reload sounds for ordinary and super weapons. Each weapon kind has its own clip array.
 * A lookup returns a clip from that array via GetRandomItem, or _defaultWeponReloadSoud when the
 * array is empty. For ordinary types, None and unlisted values log an error and return the
 * default. Super types other than ATGW and Drone return null without logging, which
 * SuperWeaponReloadSoundPlayer treats as nothing to play.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds
{
    [CreateAssetMenu(menuName = "RENRELOR/Librarys/" + nameof(WeaponReloadSoundsLibrary), fileName = nameof(WeaponReloadSoundsLibrary))]
    public class WeaponReloadSoundsLibrary : ScriptableObject
    {
        [SerializeField] 
        private AudioClip _defaultWeponReloadSoud;
        
        /// <summary>
        /// Inspector header for the ordinary weapon arrays; the Russian reads "base weapons".
        /// </summary>
        [Header("Базовое оружие")]
        [SerializeField]
        private AudioClip[] _soundForMachinegun;
        [SerializeField]
        private AudioClip[] _soundForGrenadeLauncher;
        [SerializeField]
        private AudioClip[] _soundForRocketLauncher;
        [SerializeField]
        private AudioClip[] _soundForGaussGun;
        
        /// <summary>
        /// Inspector header for the super weapon arrays; the Russian reads "super weapons".
        /// </summary>
        [Header("Супероружие")]
        [SerializeField]
        private AudioClip[] _soundForAllSuperWeaponsWithShell;
        [SerializeField]
        private AudioClip[] _soundForAllDrones;
        
        
        public AudioClip GetClipForPlayingByUsualWeaponType(UsualWeaponTypes weaponType)
        {
            switch (weaponType)
            {
                case UsualWeaponTypes.Machinegun:
                    return _soundForMachinegun.Length > 0 ? _soundForMachinegun.GetRandomItem() : _defaultWeponReloadSoud;
                case UsualWeaponTypes.GrenadeLauncher:
                    return _soundForGrenadeLauncher.Length > 0 ? _soundForGrenadeLauncher.GetRandomItem() : _defaultWeponReloadSoud;
                case UsualWeaponTypes.RocketLauncher:
                    return _soundForRocketLauncher.Length > 0 ? _soundForRocketLauncher.GetRandomItem() : _defaultWeponReloadSoud;
                case UsualWeaponTypes.GaussGun:
                    return _soundForGaussGun.Length > 0 ? _soundForGaussGun.GetRandomItem() : _defaultWeponReloadSoud;
                case UsualWeaponTypes.None:
                default:
                    Debug.LogError("WeaponReloadSoundsLibrary.GetClipForPlayingByUsualWeaponType(UsualWeaponTypes.None)");
                    return _defaultWeponReloadSoud;
            }
        }
        
        public AudioClip GetClipForPlayingBySuperWeaponType(SuperWeaponType superWeaponType)
        {
            switch (superWeaponType)
            {
                case SuperWeaponType.ATGW:
                    return _soundForAllSuperWeaponsWithShell.Length > 0 ? _soundForAllSuperWeaponsWithShell.GetRandomItem() : _defaultWeponReloadSoud;
                case SuperWeaponType.Drone:
                    return _soundForAllDrones.Length > 0 ? _soundForAllDrones.GetRandomItem() : _defaultWeponReloadSoud;
                // Unlike the ordinary-weapon lookup, this path has no default clip and no error
                // log.
                default:
                    return null;
            }
        }
    }
}
