/*
 * Makes one flag button per language. Pressing it stores that language as current, refreshes every
 * flag's highlight, and re-localizes all auto-replaced scene text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public sealed class ButtonFlag : MonoBehaviour
{
    [SerializeField] Localization_Language language;

    [SerializeField] Button button;
    [SerializeField] Image selectedImage;

    void Start()
    {
        UIHelper.AddButton(button, ButtonPressed, true);

        SetSelection();
    }

    public void SetSelection()
    {
        // A button is highlighted only when its own language equals the stored current language.
        bool selected = GameVars.GetCurrentLanguage() == language;
        selectedImage.enabled = selected;
    }

    void ButtonPressed()
    {
        GameVars.SetCurrentLanguage(language);

        var flagButtons = FindObjectsOfType<ButtonFlag>();
        foreach (var fb in flagButtons)
        {
            fb.SetSelection();
        }

        var langThings = FindObjectsOfType<Localization_SceneAutoReplacer>();
        foreach (var lt in langThings)
        {
            // Reverting before converting makes each replacer start again from its restored
            // strings before applying the new language.
            lt.RevertStrings();
            lt.Convert();
        }
    }
}
