using UnityEngine;

/// <summary>
/// A lot of a bank tab, made by the tab's factory from a prefab and its parameters.
/// </summary>
public interface IItem
{
    GameObject gameObject { get; }

    void Initialize(object[] parameters);
}
