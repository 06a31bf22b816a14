using System;
using System.Linq;

/// <summary>
/// Small helpers shared by the hangar's scripts.
/// </summary>
public static class HelpTools
{
    /// <summary>
    /// True only for one of the enum's names; a number that is not a name does not parse.
    /// </summary>
    public static bool TryParseToEnum<T>(string value, out T result, bool ignoreCase) where T : struct
    {
        result = default(T);
        StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        return Enum.GetNames(typeof(T)).Any(enumName => string.Equals(enumName, value, comparison))
               && Enum.TryParse(value, ignoreCase, out result);
    }

    public static void SetTextToAllLabelsInCollection(tk2dTextMesh[] labels, string text)
    {
        foreach (var label in labels)
        {
            label.text = text;
        }
    }

    public static bool Approximately(float a, float b)
    {
        return UnityEngine.Mathf.Approximately(a, b);
    }
}
