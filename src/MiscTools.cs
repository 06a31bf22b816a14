/*
 * Small shared helpers: a shared System.Random, a layer-mask test, switching many objects on or
 * off, and a random array item picked with Unity's Random.
 */
using UnityEngine;

public static class MiscTools
{
    public static readonly System.Random random = new System.Random();

    public static bool CheckIfLayerInMask(int mask, int layer)
    {
        // For example, mask 8 with layer 3 tests bit 1 << 3 = 8 and gives true.
        return (mask & (1 << layer)) != 0;
    }

    public static void SetObjectsActivity(GameObject[] objects, bool isActive)
    {
        foreach (var obj in objects)
        {
            obj.SetActive(isActive);
        }
    }
}

public static class ArrayExtensions
{
    /// <summary>A random item of the array.</summary>
    public static T GetRandomItem<T>(this T[] items)
    {
        // Unity's int Random.Range leaves out its max, so the index runs from 0 to Length - 1; an
        // empty array throws.
        return items[Random.Range(0, items.Length)];
    }
}

public static class UnityObjectExtensions
{
    /// <summary>Destroyed, as Unity's "== null" tells.</summary>
    public static bool IsDestroid(this Object obj)
    {
        return obj == null;
    }
}
