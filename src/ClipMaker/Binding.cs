using UnityEngine;

namespace ClipMaker
{
    /// <summary>
    /// Точка привязки
    /// </summary>
    [System.Serializable]
    public class Binding
    {
        /// <summary>
        /// Точка, к которой привязать
        /// </summary>
        [SerializeField]
        private Transform _point;

        /// <summary>
        /// Тип привязки
        /// </summary>
        [SerializeField]
        private string _typeBinding;

        /// <summary>
        /// Точка привязки юнита к задаче
        /// </summary>
        public Transform Point()
        {
            return _point;
        }

        /// <summary>
        /// Вид привязки
        /// </summary>
        public string TypeBinding()
        {
            return _typeBinding;
        }
    }
}
