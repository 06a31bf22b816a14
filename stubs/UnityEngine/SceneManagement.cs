// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine) and GameObject.scene: the one scene the
// host builds; its root objects are the live objects without a parent.
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects() =>
            PlayerLoop.SceneObjects().Where(go => go.transform.parent == null).ToArray();
    }
}

namespace UnityEngine
{
    public static class GameObjectSceneExtension
    {
        extension(GameObject gameObject)
        {
            /// <summary>The scene the object is in.</summary>
            public Scene scene => new Scene();
        }
    }
}
