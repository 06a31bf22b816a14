/*
 * Plays a reload sound when a super weapon becomes ready. The owner must call CustomUpdate
 * regularly. Each call compares ReadyForUse with the value from the previous call and plays only
 * on a false-to-true change, at the battle camera's position.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds
{
    public class SuperWeaponReloadSoundPlayer
    {
        private readonly WeaponReloadSoundsLibrary _weaponReloadSoundsLibrary;
        private readonly BattleConsumable _superWeaponConsumable;
        
        /// <summary>
        /// Starts true, so a weapon that is already ready at the first check plays nothing.
        /// </summary>
        private bool _lastCheckWeaponReadyForUse = true;
        
        public SuperWeaponReloadSoundPlayer(BattleConsumable superWeaponConsumable, WeaponReloadSoundsLibrary weaponReloadSoundsLibrary)
        {
            _superWeaponConsumable = superWeaponConsumable;
            _weaponReloadSoundsLibrary = weaponReloadSoundsLibrary;
        }
        
        public void CustomUpdate()
        {
            CatchReloadMoment();
        }
        
        private void CatchReloadMoment()
        {
            var actualReadyForUse = _superWeaponConsumable.ReadyForUse;
            if (actualReadyForUse && !_lastCheckWeaponReadyForUse)
            {
                PlayReloadSound();
            }

            _lastCheckWeaponReadyForUse = actualReadyForUse;
        }

        private void PlayReloadSound()
        {
            var clipForPlay = _weaponReloadSoundsLibrary.GetClipForPlayingBySuperWeaponType(_superWeaponConsumable.consumableInfo.SuperWeaponType);
            // Super weapon types with no case in the library give null, and then nothing plays.
            if (clipForPlay == null) return;
            AudioDispatcher.PlayClipAtPosition(clipForPlay, BattleCamera.Instance.transform.position);
        }
    }
}
