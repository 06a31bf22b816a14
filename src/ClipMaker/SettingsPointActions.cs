using System;
using UnityEngine;

namespace ClipMaker
{
    /// <summary>
    /// Класс хранящий настройки для отдельной точки
    /// </summary>
    [Serializable]
    public class SettingsPointActions
    {
        /// <summary>
        /// Размер сферы
        /// </summary>
        [SerializeField]
        public float SizeGizmos;

        /// <summary>
        /// Цвет сферы
        /// </summary>
        [SerializeField]
        public Color ColorSphere;

        /// <summary>
        /// Цвет выделенной сферы
        /// </summary>
        [SerializeField]
        public Color ColorSphereSelect;

        /// <summary>
        /// Цвет линии
        /// </summary>
        [SerializeField]
        public Color ColorLine;

        /// <summary>
        /// Цвет выделенной линии
        /// </summary>
        [SerializeField]
        public Color ColorLineSelect;

        /// <summary>
        /// Inspector-created instances start from these values; they match GetDefault, so a change
        /// here should also be made there.
        /// </summary>
        public SettingsPointActions()
        {
            SizeGizmos = 0.5f;
            ColorSphereSelect = new Color(0.83f, 0.14f, 0.14f, 1f);
            ColorSphere = Color.yellow;
            ColorLineSelect = new Color(1f, 0f, 0f, 1f);   // FF0000FF
            ColorLine = Color.cyan;
        }

        /// <summary>
        /// Сравнение на равенство
        /// </summary>
        /// <param name="objArg"></param>
        /// <returns></returns>
        public override bool Equals(object objArg)
        {
            bool isEquals = true;

            if (objArg == null)
            {
                return false;
            }
            SettingsPointActions other = objArg as SettingsPointActions;
            if (other == null)
            {
                return false;
            }

            // The same object is equal to itself; another instance is compared field by field.
            if (ReferenceEquals(this, objArg))
            {
                return true;
            }

            // Exact float and Color comparison: values that differ only by rounding count as
            // different.
            isEquals = isEquals && SizeGizmos == other.SizeGizmos;
            isEquals = isEquals && ColorSphere == other.ColorSphere;
            isEquals = isEquals && ColorSphereSelect == other.ColorSphereSelect;
            isEquals = isEquals && ColorLine == other.ColorLine;
            isEquals = isEquals && ColorLineSelect == other.ColorLineSelect;

            return isEquals;
        }

        /// <summary>
        /// Настройки по умолчанию
        /// </summary>
        /// <returns></returns>
        public static SettingsPointActions GetDefault()
        {
            // Returns a fresh instance each call, so callers may change the result without
            // affecting other users.
            return new SettingsPointActions()
            {
                SizeGizmos = 0.5f,
                ColorSphereSelect = new Color(0.83f, 0.14f, 0.14f, 1f),
                ColorSphere = Color.yellow,
                ColorLineSelect = new Color(1f, 0f, 0f, 1f),   // FF0000FF
                ColorLine = Color.cyan
            };
        }

        /// <summary>
        /// Клонировать объект
        /// </summary>
        /// <returns></returns>
        public SettingsPointActions Clone()
        {
            // Color is a struct, so the clone shares no mutable state with the source.
            return new SettingsPointActions()
            {
                SizeGizmos = SizeGizmos,
                ColorSphereSelect = ColorSphereSelect,
                ColorSphere = ColorSphere,
                ColorLineSelect = ColorLineSelect,
                ColorLine = ColorLine
            };
        }
    }
}
