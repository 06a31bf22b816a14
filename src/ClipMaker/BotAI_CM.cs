/*
 * Supplies shared AI objects for clip tasks: SituationAI_CM is a situation built with zero, an
 * empty point list and a zero vector, and CommonCM keeps one settings instance and one situation
 * that every caller reads through its getters.
 */
using System.Collections.Generic;
using UnityEngine;
using ClipMaker;
using BotGroupAI;

namespace ClipMaker
{
    /// <summary>
    /// Ситуация для ИИ из клипмейкера
    /// </summary>
    public class SituationAI_CM: SituationAI
    {
        public SituationAI_CM()
            :base(0, new List<Vector3>(), Vector3.zero)
        {
        }
    }

    /// <summary>
    /// Общие ресурсы для ClipMaker
    /// </summary>
    public static class CommonCM
    {
        public static SituationAI_CM Situation
        {
            get
            {
                return _situation;
            }
        }
        private static SituationAI_CM _situation = new SituationAI_CM();

        public static SettingsGroupAI Settings
        {
            get
            {
                return _settings;
            }
        }

        private static SettingsGroupAI _settings = new SettingsGroupAI();
    }
}
