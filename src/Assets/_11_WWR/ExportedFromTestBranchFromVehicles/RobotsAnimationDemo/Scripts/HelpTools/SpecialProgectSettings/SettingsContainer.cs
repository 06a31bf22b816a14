/*
 * Holds a debug flag in a ScriptableObject asset and exposes it through a lazily created singleton
 * wrapper. The first access to Instance builds the wrapper, and its constructor starts an
 * asynchronous load of the asset from the "specialobjects" bundle. Until that load completes,
 * IsActive returns false.
 */
using System;
using AssetBundles;
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.HelpTools.SpecialProgectSettings
{
    [CreateAssetMenu(menuName = "RENRELOR/SpecialProgectDebugSettings/SettingsContainer", fileName = "SettingsContainer")]
    public class SettingsContainer: ScriptableObject
    {
        /// <summary>
        /// Asset name passed to the bundle loader when the wrapper loads the container.
        /// </summary>
        public const string DefaultName = "SettingsContainer";
        private const bool BlockBotCreatingDefault = false;
        public bool BlockBotCreating;
    }

    /// <summary>
    /// Класс-обертка Синглтон для скриптабл объекта, с читаемостью по полям. (но не с записью! запись menu)
    /// </summary>
    public class SpecialDebugSettingsWrapper
    {
        private static SpecialDebugSettingsWrapper _instance;
        private SettingsContainer _settingsContainer;
        private SpecialDebugSettingsWrapper()
        {
            LoadData();
        }

        public static SpecialDebugSettingsWrapper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SpecialDebugSettingsWrapper();
                }
                
                return _instance;
            }
        }

        private async void LoadData()
        {
            // LoadData is async void, so the constructor returns before this await finishes and
            // the container stays null in the meantime.
            _settingsContainer = await AssetBundleManager.LoadGameAssetAsync<SettingsContainer>(
                "specialobjects", SettingsContainer.DefaultName);
        }

        public bool IsActive()
        {
            return _settingsContainer != null;
        }

        public bool IsBotCreatingBlocked()
        {
            // Reads the loaded asset, so call it only after IsActive returns true.
            return _settingsContainer.BlockBotCreating;
        }
    }
}
