using System.Collections.Generic;
using UnityEngine;

namespace ClipMaker
{
    /// <summary>
    /// Основные настройки
    /// </summary>
    public class ClipMakerSettings : ScriptableObject
    {
        /// <summary>
        /// Кол-во создаваемых ботов на одном пути
        /// </summary>
        public int MaxCountBots = 50;

        /// <summary>
        /// Тип стартера для менеджера сценок
        /// </summary>
        public string TypeStarter;

        /// <summary>
        /// Путь до главной сцены
        /// </summary>
        public string PathSceneMain;

        /// <summary>
        /// Тип по умолчанию для задачи
        /// </summary>
        public string TypeDefaultTask;

        /// <summary>
        /// Тип для управещением интерфейсом
        /// </summary>
        public string TypeHidderUI;

        /// <summary>
        /// Типы привязок для спавна задачи
        /// </summary>
        public List<string> TypesBindings;
    }
}
