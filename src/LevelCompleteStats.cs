/// <summary>
/// The results of the last round, set by LevelController_Bingo and shown by the level-over screen.
/// </summary>
public static class LevelCompleteStats
{
    public static bool success;
    /// <summary>
    /// UI_LevelOver shows the remove-ads popup only when this is set and ads are not removed, and
    /// clears it before showing, so the offer stays hidden until the flag is set again.
    /// </summary>
    public static bool shouldShowAd;
    /// <summary>
    /// Decides whether UI_LevelOver waits bannerTime on the new-land banner.
    /// </summary>
    public static bool unlockedNewLand;

    public static int levelCash;
    public static int levelGems;
    public static int levelPuzzlePieces;
    public static int levelKeys;
    public static int levelLandTokens;
    public static int levelTotalBingos;

    public static int levelSingleBingos;
    public static int levelDoubleBingos;
    public static int levelTripleBingos;
    public static int levelQuadrupleBingos;

    public static float levelTime;

    /// <summary>
    /// Returns every result to zero or false, so one round's numbers do not carry into the next.
    /// </summary>
    public static void Reset()
    {
        success = false;
        shouldShowAd = false;
        unlockedNewLand = false;
        levelCash = 0;
        levelGems = 0;
        levelPuzzlePieces = 0;
        levelKeys = 0;
        levelLandTokens = 0;
        levelTotalBingos = 0;
        levelSingleBingos = 0;
        levelDoubleBingos = 0;
        levelTripleBingos = 0;
        levelQuadrupleBingos = 0;
        levelTime = 0f;
    }
}
