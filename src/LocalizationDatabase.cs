using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Translations of the game's text keys, loaded once from Resources/LocalizationDatabase.
/// </summary>
public sealed class LocalizationDatabase : ScriptableObject
{
    /// <summary>
    /// One key and its text in each language the game ships.
    /// </summary>
    [Serializable]
    public sealed class Entry
    {
        public string key;
        public string English;
        public string French;
        public string German;
    }

    [SerializeField]
    public List<Entry> entries = new List<Entry>();

    private Dictionary<string, Entry> entriesByKey;

    private static LocalizationDatabase asset;

    public static LocalizationDatabase GetAsset()
    {
        if (asset == null)
        {
            asset = Resources.Load<LocalizationDatabase>("LocalizationDatabase");
        }
        return asset;
    }

    private Entry FindEntry(string key)
    {
        if (entriesByKey == null)
        {
            entriesByKey = new Dictionary<string, Entry>();
            foreach (Entry e in entries)
            {
                entriesByKey[e.key] = e;
            }
        }
        Entry entry;
        entriesByKey.TryGetValue(key ?? "", out entry);
        return entry;
    }

    public bool HasKey(string key)
    {
        return FindEntry(key) != null;
    }

    public string TranslateString(string key)
    {
        return TranslateString(key, GameVars.GetCurrentLanguage());
    }

    /// <summary>
    /// A language without a text falls back to English, and an unknown key to the key itself.
    /// </summary>
    public string TranslateString(string key, Localization_Language language)
    {
        Entry entry = FindEntry(key);
        if (entry == null)
        {
            return key;
        }

        string text = null;
        if (language == Localization_Language.French)
        {
            text = entry.French;
        }
        else if (language == Localization_Language.German)
        {
            text = entry.German;
        }

        if (string.IsNullOrEmpty(text))
        {
            text = entry.English;
        }
        return string.IsNullOrEmpty(text) ? key : text;
    }
}
