using UnityEngine;

/// <summary>
/// The payload of an event of the Dispatcher. The suffix names the fields: I an int, B a bool,
/// V a Vector3, U any values by index.
/// </summary>
public class EventInfo
{
}

public class EventInfo_SimpleEvent : EventInfo
{
}

public class EventInfo_B : EventInfo
{
    public bool bool1;

    public EventInfo_B(bool bool1)
    {
        this.bool1 = bool1;
    }
}

public class EventInfo_I : EventInfo
{
    public int int1;

    public EventInfo_I(int int1)
    {
        this.int1 = int1;
    }
}

public class EventInfo_II : EventInfo
{
    public int int1;
    public int int2;

    public EventInfo_II(int int1, int int2)
    {
        this.int1 = int1;
        this.int2 = int2;
    }
}

public class EventInfo_III : EventInfo
{
    public int int1;
    public int int2;
    public int int3;

    public EventInfo_III(int int1, int int2, int int3)
    {
        this.int1 = int1;
        this.int2 = int2;
        this.int3 = int3;
    }
}

public class EventInfo_IIB : EventInfo
{
    public int int1;
    public int int2;
    public bool bool1;

    public EventInfo_IIB(int int1, int int2, bool bool1)
    {
        this.int1 = int1;
        this.int2 = int2;
        this.bool1 = bool1;
    }
}

public class EventInfo_IIIV : EventInfo
{
    public int int1;
    public int int2;
    public int int3;
    public Vector3 vector;

    public EventInfo_IIIV(int int1, int int2, int int3, Vector3 vector)
    {
        this.int1 = int1;
        this.int2 = int2;
        this.int3 = int3;
        this.vector = vector;
    }
}

/// <summary>
/// Any values, read back by index.
/// </summary>
public class EventInfo_U : EventInfo
{
    private readonly object[] _values;

    public EventInfo_U(params object[] values)
    {
        _values = values;
    }

    public object this[int index]
    {
        get { return _values[index]; }
    }
}
