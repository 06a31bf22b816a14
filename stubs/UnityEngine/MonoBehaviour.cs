// Stand-in for UnityEngine.MonoBehaviour (Unity engine): the script base. Its messages (Awake, Start,
// Update...) are found by name and sent by the PlayerLoop; coroutines and Invoke run in the frame.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnableSent;

        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(this);
        }

        /// <summary>Calls the method of that name on this script after time seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.Invoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.Invoke(this, methodName, time, repeatRate);
        }
    }
}
