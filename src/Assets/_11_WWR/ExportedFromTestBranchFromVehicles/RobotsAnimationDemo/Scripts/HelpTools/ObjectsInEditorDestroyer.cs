/*
 * Editor helper that immediately destroys every component of type T on a game object and on its
 * children, iterating each array back to front.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.HelpTools
{
    public static class ObjectsInEditorDestroyer
    {
        public static void DestroyImmediateAllComponentsOfType<T>(this GameObject obj) where T:MonoBehaviour
        {
            var mbs = obj.GetComponents<T>();
            for (int i = mbs.Length - 1; i>=0; i--) {
                Object.DestroyImmediate(mbs[i]);
            }
            
            // DestroyImmediate has already removed the components on obj itself, so this pass
            // finds the ones in children.
            var mbsInChildren = obj.GetComponentsInChildren<T>();
            for (int i = mbsInChildren.Length - 1; i>=0; i--) {
                Object.DestroyImmediate(mbsInChildren[i]);
            }
        }
    }
}
