/*
 * Persistent game data round-tripped through Unity's JsonUtility: progress, currencies, settings
 * and quest position live as public serialized fields. The two helper classes wrap lists whose
 * indexers grow on demand, filling new slots with a stored default, so reading an index past the
 * end returns that default instead of throwing.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class SaveState_GameVars
{
    #region SaveStore

    /// <summary>
    /// The unsuffixed fields here and the _path2, _path3 and _path4 groups below repeat the same
    /// seven fields, one group per suffix.
    /// </summary>
    [SerializeField]
    public SerializableBoolArray imageHasBeenViewed = new();

    [SerializeField]
    public SerializableBoolArray levelBonusesHaveBeenTaken = new();

    [SerializeField]
    public SerializableIntArray currentImageRevealedItems = new();

    [SerializeField]
    public int currentImageBeingRevealed;

    [SerializeField]
    public int numBingos;

    [SerializeField]
    public int lastHighestLevelUnlocked;

    [SerializeField]
    public float levelSelectMapPosition;

    [SerializeField]
    public SerializableBoolArray imageHasBeenViewed_path2 = new();

    [SerializeField]
    public SerializableBoolArray levelBonusesHaveBeenTaken_path2 = new();

    [SerializeField]
    public SerializableIntArray currentImageRevealedItems_path2 = new();

    [SerializeField]
    public int currentImageBeingRevealed_path2;

    [SerializeField]
    public int numBingos_path2;

    [SerializeField]
    public int lastHighestLevelUnlocked_path2;

    [SerializeField]
    public float levelSelectMapPosition_path2;

    [SerializeField]
    public SerializableBoolArray imageHasBeenViewed_path3 = new();

    [SerializeField]
    public SerializableBoolArray levelBonusesHaveBeenTaken_path3 = new();

    [SerializeField]
    public SerializableIntArray currentImageRevealedItems_path3 = new();

    [SerializeField]
    public int currentImageBeingRevealed_path3;

    [SerializeField]
    public int numBingos_path3;

    [SerializeField]
    public int lastHighestLevelUnlocked_path3;

    [SerializeField]
    public float levelSelectMapPosition_path3;

    [SerializeField]
    public SerializableBoolArray imageHasBeenViewed_path4 = new();

    [SerializeField]
    public SerializableBoolArray levelBonusesHaveBeenTaken_path4 = new();

    [SerializeField]
    public SerializableIntArray currentImageRevealedItems_path4 = new();

    [SerializeField]
    public int currentImageBeingRevealed_path4;

    [SerializeField]
    public int numBingos_path4;

    [SerializeField]
    public int lastHighestLevelUnlocked_path4;

    [SerializeField]
    public float levelSelectMapPosition_path4;

    [SerializeField]
    public SerializableIntArray landTokens = new();

    [SerializeField]
    public int maxLandUnlocked;

    /// <summary>
    /// Starts at 1 for a fresh save; a loaded save keeps 1 only if its JSON lacks the field.
    /// </summary>
    [SerializeField]
    public int currentCallSpeedIndex = 1;

    [SerializeField]
    public SerializableIntArray statsLevels = new();

    [SerializeField]
    public int numPuzzlePiecesOwned;

    [SerializeField]
    public int numTreasureOwned;

    [SerializeField]
    public int numKeys;

    [SerializeField]
    public int numLuckyCharmsOwned;

    [SerializeField]
    public int dailyBingoNumberLastDay;

    [SerializeField]
    public bool hasShownIngameHelp;

    [SerializeField]
    public int cash;

    [SerializeField]
    public float sfxVolume;

    [SerializeField]
    public float musicVolume;

    [SerializeField]
    public float voVolume;

    [SerializeField]
    public bool adsRemoved;

    [SerializeField]
    public bool beenRated;

    [SerializeField]
    public int numRatingStarts;

    [SerializeField]
    public Localization_Language currentLanguage;

    [SerializeField]
    public int zoneIndex;

    #endregion

    #region QuestData

    [SerializeField]
    public int questPathIndex;

    [SerializeField]
    public int questSetIndex;

    #endregion

    #region Json

    public void FromJson(string j)
    {
        // Overwrites fields present in the JSON in place; fields the JSON lacks keep their current
        // values, including the initialisers above.
        JsonUtility.FromJsonOverwrite(j, this);
    }

    public string ToJson()
    {
        // Serialises every public serialized field, nesting the array wrappers as objects holding
        // def and list.
        return JsonUtility.ToJson(this);
    }

    #endregion
}

#region Serializable Array

[Serializable]
public sealed class SerializableBoolArray
{
    /// <summary>
    /// Fill value for slots created by growth; it is saved with the list, so a loaded array keeps
    /// its default.
    /// </summary>
    [SerializeField]
    public bool def;
    [SerializeField]
    public System.Collections.Generic.List<bool> list = new System.Collections.Generic.List<bool>();

    public bool this[int index]
    {
        get
        {
            // Reading grows the list too, so a read past the end changes what is later saved;
            // negative indices skip growth and throw from the list.
            if (index >= list.Count)
            {
                ResizeList(index);
            }
            return list[index];
        }
        set
        {
            if (index >= list.Count)
            {
                ResizeList(index);
            }
            list[index] = value;
        }
    }

    private void ResizeList(int newIndex)
    {
        // Adds enough entries to make newIndex valid: with 2 entries and index 5, four defaults
        // are added, giving 6.
        int count = newIndex - list.Count + 1;
        // The indexers only call this when index is at or past the end, so count is at least 1
        // from them; other values are logged and ignored.
        if (count < 1)
        {
            Debug.LogError("ResizeList trying to add strange amount " + count);
            return;
        }
        for (int i = 0; i < count; i++)
        {
            list.Add(def);
        }
    }
}

[Serializable]
public sealed class SerializableIntArray
{
    [SerializeField]
    public int def;
    [SerializeField]
    public System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();

    public int this[int index]
    {
        get
        {
            // Same growth rules as the bool version: reads and writes past the end pad with def.
            if (index >= list.Count)
            {
                ResizeList(index);
            }
            return list[index];
        }
        set
        {
            if (index >= list.Count)
            {
                ResizeList(index);
            }
            list[index] = value;
        }
    }

    /// <summary>
    /// Reports the current stored length, which grows as higher indices are touched.
    /// </summary>
    public int Count => list.Count;

    private void ResizeList(int newIndex)
    {
        int count = newIndex - list.Count + 1;
        if (count < 1)
        {
            Debug.LogError("ResizeList trying to add strange amount " + count);
            return;
        }
        for (int i = 0; i < count; i++)
        {
            list.Add(def);
        }
    }
}

#endregion
