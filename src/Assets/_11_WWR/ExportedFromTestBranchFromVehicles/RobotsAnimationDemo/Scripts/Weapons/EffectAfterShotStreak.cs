/*
 * Serializable settings for one after-streak effect: the prefab, the delay before it plays, and
 * the minimum reload time the weapon needs for it to play.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Weapons
{
    [System.Serializable]
    public class EffectAfterShotStreak
    {
        [Header("Эффект")]
        public GameObject VisualEffectAfterShotStreak;

        [Header("Через сколько после выстрела пытаться запустить")]
        [Tooltip("Время считается от ЗАПУСКА ЭФФЕКТА ")]
        public float TimeAfterStartShotStreakForAfterShotStreakEffectPlaying;

        [Header("Необходимое окно для проигрывания эффекта")]
        [Tooltip("Если время между выстрелами меньше заданного \"окна\", эффект не будет проигрываться")]
        public float MinTimeIntervalForEffectAfterShotStreakPlaying;
    }

}
