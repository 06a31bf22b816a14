// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data asset; CreateInstance sends Awake and OnEnable as Unity does.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            PlayerLoop.Send(instance, "Awake");
            PlayerLoop.Send(instance, "OnEnable");
            return instance;
        }
    }
}
