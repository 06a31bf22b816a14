// Stand-in for UnityEngine.Object (Unity engine): names, Instantiate of hierarchies, Destroy at the
// end of the frame, and Unity's "== null" once an object is destroyed.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name;

        internal bool destroyed;

        /// <summary>A component's name is its GameObject's.</summary>
        public string name
        {
            get => this is Component c && c.gameObject is GameObject go ? go.name : _name ?? string.Empty;
            set
            {
                if (this is Component c && c.gameObject is GameObject go)
                {
                    go.name = value;
                }
                else
                {
                    _name = value;
                }
            }
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.destroyed;
            bool yNull = ReferenceEquals(y, null) || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => exists != null;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        /// <summary>Destroys the object at the end of the current frame, as Unity does.</summary>
        public static void Destroy(Object obj)
        {
            PlayerLoop.QueueDestroy(obj);
        }

        /// <summary>Destroys the object t seconds of game time from now.</summary>
        public static void Destroy(Object obj, float t)
        {
            PlayerLoop.QueueDestroy(obj, t);
        }

        /// <summary>The live objects of that type in the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            PlayerLoop.SceneObjects().SelectMany(go => go.GetComponents<T>()).ToArray();

        public static void DestroyImmediate(Object obj)
        {
            PlayerLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Cloner.Clone(original, parent, worldPositionStays, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Clone(original, null, false, (position, rotation));

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Cloner.Clone(original, parent, true, (position, rotation));
    }
}
