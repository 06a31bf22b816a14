/*
 * Gives static access to the clip maker configuration. The static constructor loads the settings
 * and temporary data assets from Resources and caches common vector and rotation constants. The
 * settings hold type names as strings. The getters resolve the default task type, the starter and
 * the UI hider from them on first use and keep the result, so later calls return the same object.
 * ClipManager gets its starter and UI hider here, and spawners read the binding keys here.
 */
using ClipMakerTORRETIA;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace ClipMaker
{
    /// <summary>
    /// Данные ClipMaker
    /// </summary>
    public class ClipMakerData
    {
        public static ClipMakerTempData TempData;

        public static Vector3 VectorZero;

        public static Vector3 VectorUp;

        public static Vector3 VectorDown;

        public static Vector3 VectorLeft;

        public static Vector3 VectorBack;

        public static Quaternion Identity;

        private static ClipMakerSettings _settings;

        private static Type _typeDefaultTask;

        private static IClipMakerStarter _starter;

        private static IHidderUI _hidderUI;

        /// <summary>
        /// Fixed name of the clip scene, returned as a literal rather than read from the settings.
        /// </summary>
        public static string GetNameSceneClip
        {
            get
            {
                return "scn_clip_make";
            }
        }

        private static string _resourcesData;

        /// <summary>
        /// The getters below all read _settings, so the ClipMakerSettings asset must be loadable
        /// from Resources; Resources.Load returns null when it is not.
        /// </summary>
        static ClipMakerData()
        {
            _settings = Resources.Load<ClipMakerSettings>("ClipMakerSettings");
            TempData = Resources.Load<ClipMakerTempData>("ClipMakerTempData");
            VectorZero = Vector3.zero;
            VectorUp = Vector3.up;
            VectorDown = Vector3.down;
            VectorLeft = Vector3.left;
            VectorBack = Vector3.back;
            Identity = Quaternion.identity;


        }

        /// <summary>
        /// Получить тип задачи по умолчанию
        /// </summary>
        /// <returns></returns>
        public static Type GetTypeDefaultTask()
        {
            // Resolved lazily and cached; a failed resolution leaves the field null, so the next
            // call tries again and logs again.
            if (_typeDefaultTask == null)
            {
                // An empty setting logs and returns the field, which is still null.
                if (_settings.TypeDefaultTask == string.Empty)
                {
                    Debug.LogError("В настройках ClipMaker не указан тип задачи по умолчанию");
                    return _typeDefaultTask;
                }
                _typeDefaultTask = Type.GetType(_settings.TypeDefaultTask);
                if (_typeDefaultTask == null)
                {
                    Debug.LogError("В настройках ClipMaker не корректно задан тип задачи по умолчанию");
                }
            }
            return _typeDefaultTask;
        }


        /// <summary>
        /// Получить стартер
        /// </summary>
        /// <returns></returns>
        public static IClipMakerStarter GetStarter()
        {
            // Same lazy pattern as the task type, but the resolved type is also instantiated
            // through its parameterless constructor; a type that does not implement
            // IClipMakerStarter gives null through the as cast and is reported as incorrectly set.
            if (_starter == null)
            {
                if (_settings.TypeStarter == string.Empty)
                {
                    Debug.LogError("В настройках ClipMaker не указан тип стартера");
                    return null;
                }
                Type typeStarter = Type.GetType(_settings.TypeStarter);
                _starter = (typeStarter != null) ? Activator.CreateInstance(typeStarter) as IClipMakerStarter : null;
                if (_starter == null)
                {
                    Debug.LogError("В настройках ClipMaker не корректно задан тип стартера");
                }
            }
            return _starter;
        }

        /// <summary>
        /// Получить объект управляющий интерфейсом - клоак
        /// </summary>
        public static IHidderUI GetHidderUI()
        {
            // Resolved and cached like the starter, so the instance is created once and shared
            // with every caller.
            if (_hidderUI == null)
            {
                if (_settings.TypeHidderUI == string.Empty)
                {
                    Debug.LogError("В настройках ClipMaker не указан тип для объекта скрывающего интерфейс");
                    return null;
                }
                Type typeHidderUI = Type.GetType(_settings.TypeHidderUI);
                _hidderUI = (typeHidderUI != null) ? Activator.CreateInstance(typeHidderUI) as IHidderUI : null;
                if (_hidderUI == null)
                {
                    Debug.LogError("В настройках ClipMaker не корректно задан тип для объекта скрывающего интерфейс");
                }
            }
            return _hidderUI;
        }

        /// <summary>
        /// Путь до глвной для клипмейкера сцены
        /// </summary>
        /// <returns></returns>
        public static string GetPathSceneMain()
        {
            return _settings.PathSceneMain;
        }

        /// <summary>
        /// Получить ключи для привязки
        /// </summary>
        /// <returns></returns>
        public static List<string> GetTypesBindsSpawn()
        {
            // Returns the settings list itself, so changes made by a caller alter the loaded
            // settings asset in memory.
            return _settings.TypesBindings;
        }

        public static int MaxCountBots()
        {
            return _settings.MaxCountBots;
        }
    }
}
