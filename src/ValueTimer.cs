using UnityEngine;

/// <summary>
/// структура для хранения значения с функцией, которая запоминает время последнего изменения значения типа
/// </summary>
public struct ValueTimer<T>
{
    private T value;
    private float lastChanged;

    public void SetValue(T newValue)
    {
        // The timer restarts only when the value really changes.
        if (!Equals(value, newValue)) //если такое же значение то не обновляем таймер
        {
            lastChanged = Time.time;
        }
        value = newValue;
    }

    public T GetValue()
    {
        return value;
    }

    public bool CheckChangedDuring(float duration)
    {
        // True if the last change was at most duration seconds ago.
        return Time.time - duration <= lastChanged;
    }
    
}
