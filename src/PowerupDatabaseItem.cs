/*
 * Describes one powerup type, with its sprites, localised name key and frequency, and getters that
 * fall back to the small UI sprite when the large or board sprite is unset.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class PowerupDatabaseItem
{
    [SerializeField]
    public GameVars_Bingo.PowerupType type;

    [SerializeField]
    public Sprite uiSmallSprite;

    [SerializeField]
    public Sprite gameBoardSprite;

    [SerializeField]
    public Sprite uiLargeSprite;

    [SerializeField]
    public string displayName;

    [SerializeField]
    public int frequency;

    public string GetDisplayName()
    {
        // displayName is a localisation key, translated on every call.
        return LocalizationDatabase.GetAsset().TranslateString(displayName);
    }

    public Sprite GetUiLargeSprite()
    {
        // Unity's overloaded null check also treats a missing asset reference as null, so the
        // fallback covers both.
        if (uiLargeSprite != null)
        {
            return uiLargeSprite;
        }
        else
        {
            return uiSmallSprite;
        }
    }

    public Sprite GetGameBoardSprite()
    {
        if (gameBoardSprite != null)
        {
            return gameBoardSprite;
        }
        else
        {
            return uiSmallSprite;
        }
    }

    public override string ToString()
    {
        return string.Format("{0} : {1}", type, frequency);
    }
}
