using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The results screen after a round. It shows the round's stats, then in turn the treasure chests
/// while keys are owned, the picture reveal while puzzle pieces are owned, the unlock banners and the
/// remove-ads offer, and then offers the way back to level select.
/// </summary>
public class UI_LevelOver : UI_Screen_Base
{
    /// <summary>
    /// The overlay the screen is waiting on. Each overlay sets None when it closes.
    /// </summary>
    public enum NextState
    {
        None,
        Treasures,
        PicReveal,
    }

    public static NextState nextState;

    [SerializeField] public AudioPlayerGroup audioGroup;

    [SerializeField] TextMeshProUGUI bingosText;
    [SerializeField] TextMeshProUGUI cashText;
    [SerializeField] TextMeshProUGUI keysText;
    [SerializeField] TextMeshProUGUI piecesText;
    [SerializeField] TextMeshProUGUI tokensText;

    [SerializeField] UI_TreasuresOverlay treasuresOverlay;
    [SerializeField] UI_PicReveal picReveal;
    [SerializeField] UI_NewLevelUnlockedOverlay newLevelBanner;
    [SerializeField] UI_NewLandUnlockedOverlay newLandBanner;
    [SerializeField] UI_RemoveAdsPopup removeAdsPopup;
    [SerializeField] Button continueButton;

    [SerializeField] float resultsTime = 1.5f;
    [SerializeField] float bannerTime = 3f;

    private static UI_LevelOver instance;

    void Awake()
    {
        instance = this;
    }

    public static UI_LevelOver Inst()
    {
        return instance;
    }

    public override void InitScreen()
    {
        InitScreenBase();

        bingosText.text = LevelCompleteStats.levelTotalBingos.ToString();
        cashText.text = LevelCompleteStats.levelCash.ToString();
        keysText.text = LevelCompleteStats.levelKeys.ToString();
        piecesText.text = LevelCompleteStats.levelPuzzlePieces.ToString();
        tokensText.text = LevelCompleteStats.levelLandTokens.ToString();

        UIHelper.AddButton(continueButton, ContinuePressed, true);
        continueButton.gameObject.SetActive(false);

        TNAnalytics.LogScreen("LevelOver");

        nextState = NextState.None;
        StartCoroutine(SequenceCR());
    }

    /// <summary>
    /// The first wait also lets the overlays' own Start hide them before they are opened.
    /// </summary>
    IEnumerator SequenceCR()
    {
        yield return new WaitForSeconds(resultsTime);

        if (GameVars.bingo.saveState.numKeys > 0)
        {
            nextState = NextState.Treasures;
            treasuresOverlay.InitFromController();
            yield return WaitForOverlayCR();
        }

        // From picture 20 on every picture is revealed and the board has no pieces to spend.
        if (GameVars.bingo.saveState.numPuzzlePiecesOwned > 0 && GameVars.bingo.GetCurrentImageBeingRevealed() < 20)
        {
            nextState = NextState.PicReveal;
            picReveal.InitFromController();
            yield return WaitForOverlayCR();
        }

        yield return BannerCR(newLevelBanner, GameVars.bingo.GetHighestUnlockedLevel() > GameVars.bingo.GetLastHighestLevelUnlocked());
        yield return BannerCR(newLandBanner, LevelCompleteStats.unlockedNewLand);

        if (LevelCompleteStats.shouldShowAd && !GameVars.bingo.saveState.adsRemoved)
        {
            LevelCompleteStats.shouldShowAd = false;
            removeAdsPopup.Show();
            while (removeAdsPopup.gameObject.activeSelf)
            {
                yield return null;
            }
        }

        continueButton.gameObject.SetActive(true);
    }

    IEnumerator WaitForOverlayCR()
    {
        while (nextState != NextState.None)
        {
            yield return null;
        }
    }

    /// <summary>
    /// A banner decides in its own Start whether to show, so it is only switched on here; the screen
    /// waits while one shows.
    /// </summary>
    IEnumerator BannerCR(MonoBehaviour banner, bool shows)
    {
        banner.gameObject.SetActive(true);
        if (shows)
        {
            yield return new WaitForSeconds(bannerTime);
        }
    }

    void ContinuePressed()
    {
        SaveData.LocalSaveAll();
        GlobalUIController.StartScreen("UI_BingoGameLevelSelect", 0.3f, true);
    }
}
