using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Searches of a transform's hierarchy, and its bounds.
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// The transform itself or the first below it with the name, depth first; null when none has it.
    /// </summary>
    public static Transform FindInHierarchy(this Transform root, string name)
    {
        if (root.name == name)
        {
            return root;
        }
        foreach (Transform child in root)
        {
            Transform found = child.FindInHierarchy(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Everything below the transform whose name contains the part.
    /// </summary>
    public static List<Transform> FindChildsInHierarchyByPartOfName(this Transform root, string namePart)
    {
        return root.GetAllChildrenRecursively().Where(child => child.name.Contains(namePart)).ToList();
    }

    /// <summary>
    /// Everything below the transform, depth first, without the transform itself.
    /// </summary>
    public static Transform[] GetAllChildrenRecursively(this Transform root)
    {
        var children = new List<Transform>();
        foreach (Transform child in root)
        {
            children.Add(child);
            children.AddRange(child.GetAllChildrenRecursively());
        }
        return children.ToArray();
    }

    /// <summary>
    /// The world box around every renderer of the transform and below it; an empty box at the
    /// transform when there is none.
    /// </summary>
    public static Bounds GetGlobalBounds(this Transform root)
    {
        Renderer[] renderers = root.GetComponentsInChildren<Renderer>();
        if (renderers.Length == 0)
        {
            return new Bounds(root.position, Vector3.zero);
        }
        Vector3 min = renderers[0].bounds.min, max = renderers[0].bounds.max;
        foreach (Renderer renderer in renderers)
        {
            min = new Vector3(Mathf.Min(min.x, renderer.bounds.min.x), Mathf.Min(min.y, renderer.bounds.min.y), Mathf.Min(min.z, renderer.bounds.min.z));
            max = new Vector3(Mathf.Max(max.x, renderer.bounds.max.x), Mathf.Max(max.y, renderer.bounds.max.y), Mathf.Max(max.z, renderer.bounds.max.z));
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
