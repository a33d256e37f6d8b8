using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bingo game's state: the save, plus what the menus pass to the round. A quest is one land's
/// path (quest = land * 2 + path); path 0 plays two cards, path 1 four.
/// </summary>
public sealed class GameVars_Bingo
{
    public enum PowerupType { ExtraGems, ExtraCoins, ExtraBall, BonusDaub1, BonusDaub2, InstantBingo };

    /// <summary>
    /// Land tokens placed on each card while land 1 is still locked.
    /// </summary>
    public static int NumLandTokensPerCard = 5;

    /// <summary>
    /// The bingos a card may collect; numbers stop taking presses after that.
    /// </summary>
    private const int MaxBingosForCard = 4;

    /// <summary>
    /// Each land needs this many tokens of the land before it.
    /// </summary>
    private const int LandTokensToUnlock = 1000;

    /// <summary>
    /// A new dauber comes with every fourth level: levels 0-3 use dauber 0, 4-7 dauber 1, and so on.
    /// </summary>
    private const int LevelsPerDauber = 4;

    public SaveState_GameVars saveState = new SaveState_GameVars();

    public int currentLevelIndex;

    /// <summary>
    /// Levels of one quest, as many as the level buttons on its maps.
    /// </summary>
    public int totalLevels = 20;

    public int currentDauber;

    public List<int> levelPowerups = new List<int>();

    public bool isPlayingMegaBingo;

    #region Land and path

    public int GetCurrentLand()
    {
        return saveState.questSetIndex;
    }

    public void SetCurrentLand(int land)
    {
        saveState.questSetIndex = land;
    }

    public int GetCurrentQuestPath()
    {
        return saveState.questPathIndex;
    }

    /// <summary>
    /// Picks the save's field set for the current quest, as UI_LevelSelect maps its bonus flags:
    /// land 0 uses the plain set (path 0) and _path2, land 1 uses _path3 and _path4. Only lands 0
    /// and 1 exist.
    /// </summary>
    private ref T ForQuest<T>(ref T plain, ref T path2, ref T path3, ref T path4)
    {
        if (GetCurrentLand() == 0)
        {
            if (GetCurrentQuestPath() == 0)
            {
                return ref plain;
            }
            return ref path2;
        }
        if (GetCurrentQuestPath() == 0)
        {
            return ref path3;
        }
        return ref path4;
    }

    public int GetNumBingos()
    {
        var s = saveState;
        return ForQuest(ref s.numBingos, ref s.numBingos_path2, ref s.numBingos_path3, ref s.numBingos_path4);
    }

    public void SetNumBingos(int numBingos)
    {
        var s = saveState;
        ForQuest(ref s.numBingos, ref s.numBingos_path2, ref s.numBingos_path3, ref s.numBingos_path4) = numBingos;
    }

    public float GetLevelSelectMapPosition()
    {
        var s = saveState;
        return ForQuest(ref s.levelSelectMapPosition, ref s.levelSelectMapPosition_path2, ref s.levelSelectMapPosition_path3, ref s.levelSelectMapPosition_path4);
    }

    public void SetLevelSelectMapPosition(float position)
    {
        var s = saveState;
        ForQuest(ref s.levelSelectMapPosition, ref s.levelSelectMapPosition_path2, ref s.levelSelectMapPosition_path3, ref s.levelSelectMapPosition_path4) = position;
    }

    public int GetLastHighestLevelUnlocked()
    {
        var s = saveState;
        return ForQuest(ref s.lastHighestLevelUnlocked, ref s.lastHighestLevelUnlocked_path2, ref s.lastHighestLevelUnlocked_path3, ref s.lastHighestLevelUnlocked_path4);
    }

    public void SetLastHighestLevelUnlocked(int level)
    {
        var s = saveState;
        ForQuest(ref s.lastHighestLevelUnlocked, ref s.lastHighestLevelUnlocked_path2, ref s.lastHighestLevelUnlocked_path3, ref s.lastHighestLevelUnlocked_path4) = level;
    }

    public int GetCurrentImageBeingRevealed()
    {
        var s = saveState;
        return ForQuest(ref s.currentImageBeingRevealed, ref s.currentImageBeingRevealed_path2, ref s.currentImageBeingRevealed_path3, ref s.currentImageBeingRevealed_path4);
    }

    public void SetCurrentImageBeingRevealed(int image)
    {
        var s = saveState;
        ForQuest(ref s.currentImageBeingRevealed, ref s.currentImageBeingRevealed_path2, ref s.currentImageBeingRevealed_path3, ref s.currentImageBeingRevealed_path4) = image;
    }

    /// <summary>
    /// The piece indexes revealed on the current picture, in the order they were revealed.
    /// </summary>
    public List<int> GetCurrentImageRevealedItems()
    {
        var s = saveState;
        return ForQuest(ref s.currentImageRevealedItems, ref s.currentImageRevealedItems_path2, ref s.currentImageRevealedItems_path3, ref s.currentImageRevealedItems_path4).list;
    }

    public void ResetCurrentImageRevealedItems()
    {
        GetCurrentImageRevealedItems().Clear();
    }

    public GameplaySettings GameplaySettings()
    {
        BingoGlobalDatabase db = GlobalDatabase.GetAsset().bingoGlobalDatabase;
        return GetCurrentQuestPath() == 0 ? db.settings_2cards : db.settings_4cards;
    }

    /// <summary>
    /// Each land adds one ball: land 2 plays two more than land 0.
    /// </summary>
    public int GetBallsPerGame()
    {
        GameplaySettings settings = GameplaySettings();
        int balls = IsLuckyCharmActive() ? settings.BallsPerGame_LuckyCharm : settings.BallsPerGame;
        return balls + GetCurrentLand();
    }

    /// <summary>
    /// The folder of one quest's map and pictures under StreamingAssets, ending in "/".
    /// </summary>
    public string GetQuestFilePathBase(int landTimesTwo, int path)
    {
        return "Sets/" + (landTimesTwo + path) + "/";
    }

    public string GetCurrentQuestFilePathBase()
    {
        return GetQuestFilePathBase(GetCurrentLand() * 2, GetCurrentQuestPath());
    }

    public bool IsLandSetUnlocked(int land)
    {
        if (land == 0)
        {
            return true;
        }
        return saveState.landTokens[land - 1] >= LandTokensToUnlock;
    }

    #endregion

    #region Levels and daubers

    /// <summary>
    /// Bingos needed to unlock level i. The step grows by LevelBingos_Acc each level, and that
    /// growth by LevelBingos_Acc1, so later levels ask for ever more; level 0 needs none.
    /// </summary>
    public int GetBingosToUnlockLevel(int levelIndex)
    {
        GameplaySettings settings = GameplaySettings();
        float total = 0f;
        float vel = settings.LevelBingos_Vel;
        float acc = settings.LevelBingos_Acc;
        for (int i = 0; i < levelIndex; i++)
        {
            total += vel;
            vel += acc;
            acc += settings.LevelBingos_Acc1;
        }
        return (int)total;
    }

    /// <summary>
    /// The highest level whose threshold the quest's bingos meet; totalLevels means every level is
    /// complete.
    /// </summary>
    public int GetHighestUnlockedLevel()
    {
        int numBingos = GetNumBingos();
        int highest = 0;
        for (int i = 0; i <= totalLevels; i++)
        {
            if (numBingos >= GetBingosToUnlockLevel(i))
            {
                highest = i;
            }
        }
        return highest;
    }

    public int GetMaxBingosForCard()
    {
        return MaxBingosForCard;
    }

    /// <summary>
    /// The best dauber reached by a level, capped by the dauber sprites; -1 before level 0.
    /// </summary>
    public int GetMaxDauberForLevelIndex(int levelIndex)
    {
        if (levelIndex < 0)
        {
            return -1;
        }
        int lastDauber = GlobalDatabase.GetAsset().bingoGlobalDatabase.defaultDauberSprites.Count - 1;
        return Mathf.Min(levelIndex / LevelsPerDauber, lastDauber);
    }

    /// <summary>
    /// The dauber a level brings, or -1 when it has the same one as the previous level.
    /// </summary>
    public int GetDauberForLevelIndex(int previousLevelIndex, int levelIndex)
    {
        int dauber = GetMaxDauberForLevelIndex(levelIndex);
        if (dauber == GetMaxDauberForLevelIndex(previousLevelIndex))
        {
            return -1;
        }
        return dauber;
    }

    public Sprite GetDauberSpriteUsingQuest(int dauberIndex)
    {
        List<Sprite> sprites = GlobalDatabase.GetAsset().bingoGlobalDatabase.defaultDauberSprites;
        return sprites[Mathf.Clamp(dauberIndex, 0, sprites.Count - 1)];
    }

    #endregion

    #region Powerups, charm and stats

    /// <summary>
    /// Each powerup index appears frequency times, so a random entry picks by weight.
    /// </summary>
    public List<int> InitPowerupSelection()
    {
        List<int> selection = new List<int>();
        PowerupDatabaseItem[] items = GlobalDatabase.GetAsset().powerupDatabase.items;
        for (int i = 0; i < items.Length; i++)
        {
            for (int j = 0; j < items[i].frequency; j++)
            {
                selection.Add(i);
            }
        }
        return selection;
    }

    public int PickPowerupFromSelection(List<int> selection)
    {
        return selection[TNRandom.RandBetweenInt(0, selection.Count - 1)];
    }

    public bool IsLuckyCharmActive()
    {
        return saveState.numLuckyCharmsOwned > 0;
    }

    public void AddStat(GlobalStat stat, int amount)
    {
        saveState.statsLevels[(int)stat] += amount;
    }

    #endregion

    #region Daily bingo number

    /// <summary>
    /// Whole UTC days since 1 January 1970.
    /// </summary>
    public int GetUTCDayIndex()
    {
        return (int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalDays;
    }

    /// <summary>
    /// The daily wheel can be spun once each UTC day.
    /// </summary>
    public bool IsDailyBingoNumberAvailable()
    {
        return saveState.dailyBingoNumberLastDay != GetUTCDayIndex();
    }

    #endregion
}
