using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.HelpTools
{
    /// <typeparam name="T">Класс наследника. Например, UIWindowHolder.</typeparam>
    /// <summary>
    /// Abstract class to implement Singleton to MonoBehaviour objects in unity. !!!Run Awake() if overridden!!!
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>
        /// Private Field that contains single instance. Use only .Instance to get and Awake() to set!!!
        /// </summary>
        private static T _instance;

        /// <summary>
        /// This is the "Instance" of current class instance.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    Debug.LogError("_instance do not exist");
                }

                return _instance;
            }
        }

        /// <summary>
        /// This method Awake() of current instance. Check if instance exist already. Destroys object if instance allready exist and when new gameobject in Heritor instance allready exist.
        /// It is Singleton. Awake() can be overridden, not recommended!!!
        /// </summary>
        protected virtual void Awake()
        {
            // A second copy on another GameObject destroys its whole GameObject, not just this
            // component.
            if (_instance != null && _instance.gameObject != gameObject)
            {
                Destroy(gameObject);
                return;
            }

            // Stores the T component of this GameObject, which can be a different component from
            // this one.
            _instance = gameObject.GetComponent<T>();
        }

        protected virtual void OnDestroy()
        {
            // Only the instance itself clears the static; a duplicate removed in Awake leaves it.
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
