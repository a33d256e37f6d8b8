/// <summary>
/// Game-wide state. bingo is built on first use, with the player's save loaded into it.
/// </summary>
public static class GameVars
{
    private static GameVars_Bingo bingoVars;

    /// <summary>
    /// True once a round has been started from the menus; false sends the round to its quick-start
    /// fields.
    /// </summary>
    public static bool hasComeFromUI;

    /// <summary>
    /// Setting null drops the current state, so the next use builds it again from the save file.
    /// </summary>
    public static GameVars_Bingo bingo
    {
        get
        {
            if (bingoVars == null)
            {
                bingoVars = new GameVars_Bingo();
                SaveData.LocalLoadAll(bingoVars.saveState);
            }
            return bingoVars;
        }
        set
        {
            bingoVars = value;
        }
    }

    public static void AddCash(int amount)
    {
        bingo.saveState.cash += amount;
    }

    public static int GetCash()
    {
        return bingo.saveState.cash;
    }

    /// <summary>
    /// Callers check GetCash first, so no check is made here.
    /// </summary>
    public static void SpendCash(int amount)
    {
        bingo.saveState.cash -= amount;
    }

    public static Localization_Language GetCurrentLanguage()
    {
        return bingo.saveState.currentLanguage;
    }

    public static void SetCurrentLanguage(Localization_Language language)
    {
        bingo.saveState.currentLanguage = language;
    }
}
