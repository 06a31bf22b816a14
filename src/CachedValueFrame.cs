using UnityEngine;

/// <summary>
/// A value computed at most once a frame.
/// </summary>
public struct CachedValueFrame<T>
{
    private T _value;
    private float _frameTime;
    private bool _hasValue;

    public bool IsUpdated => _hasValue && _frameTime == Time.time;

    public T GetUpdatedValue(T value)
    {
        _value = value;
        _frameTime = Time.time;
        _hasValue = true;
        return value;
    }

    public static implicit operator T(CachedValueFrame<T> cached)
    {
        return cached._value;
    }
}
