/*
 * Keeps the registry of clip scenes sorted by their Order and links them into a play chain. Each
 * SceneClip registers itself in Awake and asks here for its previous and next playable neighbours
 * in Start. The starter's BeginPlay event then starts the first scene the user allowed and hides
 * the game UI, after which the scenes hand play on to each other.
 */
using System.Collections.Generic;
using System.Linq;
using ClipMakerTORRETIA;
using UnityEngine;

namespace ClipMaker
{
    /// <summary>
    /// Менеджер сцен
    /// </summary>
    public static class ClipManager
    {
        /// <summary>
        /// Стартер цепочки сцен
        /// </summary>
        private static IClipMakerStarter _starter;

        /// <summary>
        /// Управляльщик интерфейсом
        /// </summary>
        private static IHidderUI _hidderUI;

        /// <summary>
        /// Обьекты сцен
        /// </summary>
        private static List<SceneClip> _scenes;

        /// <summary>
        /// Runs on the first access to the class, usually the first scene's AddScene; it subscribes
        /// to the starter's BeginPlay, so the settings must yield a starter by this point.
        /// </summary>
        static ClipManager()
        {
            _scenes = new List<SceneClip>();
            _starter = ClipMakerData.GetStarter();
            _hidderUI = ClipMakerData.GetHidderUI();

            _starter.BeginPlay += BeginPlay;
        }

        /// <summary>
        /// Добавить сцену
        /// </summary>
        /// <param name="sceneArg"></param>
        public static void AddScene(SceneClip sceneArg)
        {
            if (sceneArg == null)
            {
                Debug.LogError("Попытка добавить пустую сцену");
                return;
            }

            _scenes.Add(sceneArg);
            // Re-sorts the whole list after each add; OrderBy is stable, so scenes with equal
            // Order keep their registration order.
            _scenes = _scenes.OrderBy((observedScene) => { return observedScene.Order; }).ToList();
        }

        /// <summary>
        /// Получить предыдущие сцен
        /// </summary>
        public static SceneClip GetPrevScene(SceneClip sceneArg)
        {
            int indexCurrent = GetIndex(sceneArg);
            SceneClip scene = null;

            // A scene at index 0, or one not found (index -1), has no predecessor.
            if (indexCurrent - 1 < 0)
            {
                return null;
            }

            // Находим первую позицию, которая явлется реальной сценой
            do
            {
                indexCurrent--;
            }
            while ((indexCurrent - 1 >= 0) && ((_scenes[indexCurrent] == null) || (!_scenes[indexCurrent].UserAllowedPlay)));

            scene = _scenes[indexCurrent];

            if ((scene == null) || (!scene.UserAllowedPlay))
            {
                return null;
            }

            return scene;
        }

        /// <summary>
        /// Получить следующую сцен
        /// </summary>
        public static SceneClip GetNextScene(SceneClip sceneArg)
        {
            int indexCurrent = GetIndex(sceneArg);
            SceneClip scene = null;

            if (indexCurrent + 1 >= _scenes.Count)
            {
                return null;
            }

            // Находим первую позицию, которая явлется реальной сценой
            do
            {
                // Steps forward, skipping null and user-disabled scenes, but stops at the last
                // index. For example, with [A, B disabled, C] the index goes from A to 1, then to
                // 2, and C is returned. If the scene it stops on is also disabled, the result is
                // null.
                indexCurrent++;
            }
            while ((indexCurrent + 1 < _scenes.Count) && ((_scenes[indexCurrent] == null) || (!_scenes[indexCurrent].UserAllowedPlay)));

            scene = _scenes[indexCurrent];

            if ((scene == null) || (!scene.UserAllowedPlay))
            {
                return null;
            }

            return scene;
        }

        /// <summary>
        /// Runs once: it starts only the first user-allowed scene in Order, then unsubscribes
        /// itself and hides the UI.
        /// </summary>
        private static void BeginPlay()
        {
            foreach (SceneClip scene in _scenes)
            {
                if (scene.UserAllowedPlay)
                {
                    scene.StartPlay();
                    break;
                }
            }
            _starter.BeginPlay -= BeginPlay;
            _hidderUI.HideUI();
        }

        private static int GetIndex(SceneClip sceneArg)
        {
            for (int i = 0; i < _scenes.Count; i++)
            {
                if (_scenes[i] == sceneArg)
                {
                    return i;
                }
            }
            Debug.LogError("Не найдена сцена в списке сценок");
            return -1;
        }
    }
}
