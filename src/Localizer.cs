using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, from the Resources asset "Localization"; a key without a text is shown
/// as it is.
/// </summary>
public static class Localizer
{
    private static Dictionary<string, string> texts;

    public static string GetText(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            var table = Resources.Load<LocalizationTable>("Localization");
            foreach (var entry in table != null ? table.entries : new LocalizationTable.Entry[0])
            {
                texts[entry.key] = entry.text;
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}

/// <summary>
/// The texts of one language.
/// </summary>
public class LocalizationTable : ScriptableObject
{
    [Serializable]
    public class Entry
    {
        public string key;
        public string text;
    }

    public Entry[] entries;
}
