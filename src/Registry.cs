/*
 * Declares game-wide enums for statistics, help screens, languages, material types, treasure
 * rewards and currencies. It also declares two interfaces, one for per-level setup and one for a
 * success-or-fail callback.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Members take implicit values from 0 upward in declaration order, so inserting or reordering
/// members changes the number of every later member.
/// </summary>
public enum GlobalStat
{
    Rounds,
    Cards,
    Daubs,
    MissedBalls,

    SingleBingos,
    DoubleBingos,
    TripleBingos,
    QuadrupleBingos,

    PowerupsUsed,
    Stickers,
    PuzzlePieces,

    CoinPacksBought,
    GemPacksBought,
    CoinsWon,
    CoinsBought,
    CoinsSpent,
    GemsWon,
    GemsBought,
    GemsSpent,
    Treasures,
    StandardDraws,
    PremuimDraws,
    Horseshoes,
    MegaTokens
};

public enum HelpScreen
{
    Title,
    LevelSelect,
    LevelOver,
    Powerups,
    Spinner,
    Gallery,
    LandSelect
};

public interface IInitForLevel
{
    void InitForLevel();
}

public interface ISuccessOrFailHandler
{
    void SuccessOrFailCallback(bool success, string info);
}

public enum Localization_Language { English, French, German, Spanish, Russian, Bulgarian, Danish, Hungarian, Dutch, Portuguese, Czech, Italian };

public enum MaterialType { Unlit, Diffuse, Displaced, Live };

public enum TreasureReward { None, Treasure, Coins, PuzzlePieces };

public enum TNAnaltyicsCurrency { Gems, Coins, ShopItem };
