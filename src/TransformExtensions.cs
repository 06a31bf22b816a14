using UnityEngine;

public static class TransformExtensions
{
    /// <summary>The first transform of that name in the hierarchy below root (root included), depth first.</summary>
    public static Transform FindInHierarchy(Transform root, string name)
    {
        if (root.name == name)
        {
            return root;
        }
        foreach (Transform child in root)
        {
            var found = FindInHierarchy(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
