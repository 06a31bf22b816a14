using UnityEngine;

namespace ClipMaker
{
    /// <summary>
    /// Хранит некоторые данные от перезапуска сцен
    /// </summary>
    public class ClipMakerTempData : ScriptableObject
    {
        /// <summary>
        /// Последняя редактируемая сцена
        /// </summary>
        [SerializeField]
        public string NameLastEditScene;

        /// <summary>
        /// Имя пакета последней редактируемой сцены
        /// </summary>
        [SerializeField]
        public string NameBundleLastEditScene;

        /// <summary>
        /// Открыта ли сцена в режиме редактирования клипов?
        /// </summary>
        [SerializeField]
        public bool ActiveClipMode;
    }
}
