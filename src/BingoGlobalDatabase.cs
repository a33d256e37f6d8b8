/*
 * Serializable bingo tuning data. GameplaySettings holds per-card bonus counts, ball counts and
 * powerup costs, with one set for two cards and one for four. BingoGlobalDatabase holds shared
 * timers, sprites, colours and caller sounds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public sealed class GameplaySettings
{
  /// <summary>
  /// These counts are floats; BingoCard places one item for each whole index below the value.
  /// </summary>
  [SerializeField]
  public float NumPuzzlePiecesPerCard;
  [SerializeField]
  public float NumCoinsPerCard;
  [SerializeField]
  public float NumKeysPerCard;
  [SerializeField]
  public int[] powerupCosts;
  [SerializeField]
  public float LevelBingos_Vel;
  [SerializeField]
  public float LevelBingos_Acc;
  [SerializeField]
  public float LevelBingos_Acc1;
  [SerializeField]
  public int BallsPerGame;
  [SerializeField]
  public int BallsPerGame_LuckyCharm;
  [SerializeField]
  public int BallsRemoved;
  [SerializeField]
  public int BallsRemoved_LuckyCharm;
}

[Serializable]
public sealed class BingoGlobalDatabase
{
  [SerializeField]
  public float LevelEndTimer;
  [SerializeField]
  public int CoinsForVideo;
  [SerializeField]
  public int CoinCollectAmt;
  [SerializeField]
  public float TimeForNextBall;
  [SerializeField]
  public GameplaySettings settings_2cards;
  [SerializeField]
  public GameplaySettings settings_4cards;
  [SerializeField]
  public List<Sprite> defaultDauberSprites;
  [SerializeField]
  public List<TreasureRewardItem> treasureRewards;
  [SerializeField]
  public Color[] powerupSegmentColors;
  [SerializeField]
  public Sprite[] ballTextSprites;
  [SerializeField]
  public Sprite ballPlainBackgroundSprite;
  [SerializeField]
  public Color[] numberBallBackTints;
  [SerializeField]
  public CallerSFX[] callersSFX;

  /// <summary>
  /// German, French, Spanish and Portuguese use entries 1 to 4 and every other language uses entry
  /// 0, so callersSFX needs at least five entries.
  /// </summary>
  public CallerSFX GetCallerSFX()
  {
    int index = 0;
    if (Localization_Language.German == GameVars.GetCurrentLanguage())
      index = 1;
    if (Localization_Language.French == GameVars.GetCurrentLanguage())
      index = 2;
    if (Localization_Language.Spanish == GameVars.GetCurrentLanguage())
      index = 3;
    if (Localization_Language.Portuguese == GameVars.GetCurrentLanguage())
      index = 4;
    return callersSFX[index];
  }

  /// <summary>
  /// Out-of-range indices, negatives included, fall back to sprite 0 as long as the array is not
  /// empty.
  /// </summary>
  public Sprite GetBallTextSprite(int index)
  {
    if (index < 0 || index >= ballTextSprites.Length)
      return ballTextSprites[0];
    return ballTextSprites[index];
  }
}
