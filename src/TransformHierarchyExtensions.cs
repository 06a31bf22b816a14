using System.Collections.Generic;
using UnityEngine;

public static class TransformHierarchyExtensions
{
    /// <summary>Every transform below this one (not itself) whose name contains the part.</summary>
    public static List<Transform> FindChildsInHierarchyByPartOfName(this Transform root, string partOfName)
    {
        var found = new List<Transform>();
        foreach (Transform child in root)
        {
            if (child.name.Contains(partOfName))
            {
                found.Add(child);
            }
            found.AddRange(child.FindChildsInHierarchyByPartOfName(partOfName));
        }
        return found;
    }
}
