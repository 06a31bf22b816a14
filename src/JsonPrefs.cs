using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

/// <summary>
/// Reads the values of a JSON object from the game server: the object as parsed (objects are
/// Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, numbers long or double), or its text.
/// A value that is missing or does not convert gives the default.
/// </summary>
public class JsonPrefs
{
    private readonly Dictionary<string, object> values;

    public JsonPrefs(object data)
    {
        string text = data as string;
        values = (text != null ? Parse(JsonDocument.Parse(text).RootElement) : data) as Dictionary<string, object>
                 ?? new Dictionary<string, object>();
    }

    public bool Contains(string key)
    {
        return values.ContainsKey(key);
    }

    public int ValueInt(string key, int defaultValue = 0)
    {
        int value;
        return int.TryParse(ValueString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public long ValueLong(string key, long defaultValue = 0L)
    {
        long value;
        return long.TryParse(ValueString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public bool ValueBool(string key, bool defaultValue = false)
    {
        bool value;
        return bool.TryParse(ValueString(key), out value) ? value : defaultValue;
    }

    public string ValueString(string key, string defaultValue = null)
    {
        object value;
        return values.TryGetValue(key, out value) && value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : defaultValue;
    }

    /// <summary>
    /// The object under the key; empty when there is none.
    /// </summary>
    public Dictionary<string, object> ValueObjectDict(string key)
    {
        object value;
        return values.TryGetValue(key, out value) && value is Dictionary<string, object> ? (Dictionary<string, object>)value : new Dictionary<string, object>();
    }

    /// <summary>
    /// The array under the key; empty when there is none.
    /// </summary>
    public List<object> ValueList(string key)
    {
        object value;
        return values.TryGetValue(key, out value) && value is List<object> ? (List<object>)value : new List<object>();
    }

    private static object Parse(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                return element.EnumerateObject().ToDictionary(property => property.Name, property => Parse(property.Value));
            case JsonValueKind.Array:
                return element.EnumerateArray().Select(Parse).ToList();
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                long number;
                return element.TryGetInt64(out number) ? (object)number : element.GetDouble();
            case JsonValueKind.True:
            case JsonValueKind.False:
                return element.GetBoolean();
            default:
                return null;
        }
    }
}
