using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Translates the texts of its scene: a text whose whole content is a key of the
/// LocalizationDatabase gets that key's text in the current language. Converts when the scene
/// starts.
/// </summary>
public class Localization_SceneAutoReplacer : MonoBehaviour
{
    private static Localization_SceneAutoReplacer instance;

    /// <summary>
    /// Each text this replacer translated, with the key it held.
    /// </summary>
    private readonly List<KeyValuePair<TMP_Text, string>> storedKeys = new List<KeyValuePair<TMP_Text, string>>();

    /// <summary>
    /// The replacer that woke last.
    /// </summary>
    public static Localization_SceneAutoReplacer Inst()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Convert();
    }

    /// <summary>
    /// Inactive objects included, so texts of hidden popups are translated too.
    /// </summary>
    private List<TMP_Text> GetSceneTexts()
    {
        List<TMP_Text> texts = new List<TMP_Text>();
        foreach (GameObject root in gameObject.scene.GetRootGameObjects())
        {
            texts.AddRange(root.GetComponentsInChildren<TMP_Text>(true));
        }
        return texts;
    }

    private void ReplaceAllText(bool storeKeys)
    {
        LocalizationDatabase db = LocalizationDatabase.GetAsset();
        foreach (TMP_Text t in GetSceneTexts())
        {
            string key = t.text;
            if (!db.HasKey(key))
            {
                continue;
            }
            if (storeKeys)
            {
                storedKeys.Add(new KeyValuePair<TMP_Text, string>(t, key));
            }
            t.text = db.TranslateString(key);
        }
    }

    /// <summary>
    /// Translates, remembering each key so RevertStrings can put it back.
    /// </summary>
    public void Convert()
    {
        ReplaceAllText(true);
    }

    /// <summary>
    /// Puts back the keys of every text Convert translated that still exists.
    /// </summary>
    public void RevertStrings()
    {
        foreach (KeyValuePair<TMP_Text, string> pair in storedKeys)
        {
            if (pair.Key != null)
            {
                pair.Key.text = pair.Value;
            }
        }
        storedKeys.Clear();
    }

    /// <summary>
    /// Translates texts that still hold keys, such as a newly added overlay's, without remembering
    /// them.
    /// </summary>
    public void ReplaceAllText_NoStore()
    {
        ReplaceAllText(false);
    }
}
