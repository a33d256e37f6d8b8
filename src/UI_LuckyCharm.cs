/*
 * A panel that offers a lucky charm, either for an owned treasure or for watching a reward ad.
 * Start shows at most one of the two buttons. Update keeps the active/info display in line with
 * GameVars.bingo.IsLuckyCharmActive. The ad result arrives through SuccessOrFailCallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LuckyCharm : MonoBehaviour, ISuccessOrFailHandler
{
    [SerializeField] private Button watchVideoButton;
    [SerializeField] private Button useTreasureButton;
    [SerializeField] private Image useTreasureImage;
    
    [SerializeField] private GameObject charmActiveGO;
    [SerializeField] private GameObject infoTextGO;
    [SerializeField] private GameObject activeTextGO;
    
    /// <summary>
    /// A successful ad starts the charm; a failure destroys the whole panel.
    /// </summary>
    public void SuccessOrFailCallback(bool success, string info)
    {	
        if (success)
        {   
            StartCharm();
            SetCharmActive(true);
        }
        else
        {   
            Destroy(gameObject);
        }
    }
    
    void Start()
    {
        UIHelper.AddButton(watchVideoButton, WatchVideoButtonPressed, true);
        UIHelper.AddButton(useTreasureButton, UseTreasureButtonPressed, true);

        bool charmIsActive = GameVars.bingo.IsLuckyCharmActive();
        SetCharmActive(charmIsActive);
        
        // Both buttons are hidden first. The treasure button is chosen when at least one treasure
        // is owned, and neither appears while the charm is already active.
        watchVideoButton.gameObject.SetActive(false);
        useTreasureButton.gameObject.SetActive(false);
        
        if (!charmIsActive)
        {
            if (GameVars.bingo.saveState.numTreasureOwned > 0)
            {
                useTreasureImage.sprite = GlobalDatabase.GetAsset().treasureSprite;
                useTreasureButton.gameObject.SetActive(true);
            }
            else
            {
                watchVideoButton.gameObject.SetActive(true);
            }
        }
    }

    void SetCharmActive(bool active)
    {
        charmActiveGO.SetActive(active);

        if (active)
        {
            infoTextGO.SetActive(false);
            activeTextGO.SetActive(true);
        }
        else
        {
            infoTextGO.SetActive(true);
            activeTextGO.SetActive(false);
        }
    }

    void WatchVideoButtonPressed()
    {  
        // The button is hidden and made non-interactable before the ad, so it cannot start a
        // second one; the panel passes itself as the result handler.
        if (!AdMediator.CanShowRewardAd()) return;
        
        watchVideoButton.gameObject.SetActive(false);
        watchVideoButton.interactable = false;
        AdMediator.ShowRewardAd(this);
    }

    void UseTreasureButtonPressed()
    {	
        // There is no count check here because the button is only shown when at least one treasure
        // is owned.
        GameVars.bingo.saveState.numTreasureOwned--;
        useTreasureButton.gameObject.SetActive(false);
        StartCharm();
        SetCharmActive(true);
    }

    void StartCharm()
    {
        // Sets the count to exactly 1 rather than adding one.
        GameVars.bingo.saveState.numLuckyCharmsOwned = 1;
    }
    
    void Update()
    {
        // Outside the final SKU, T grants a treasure and re-runs Start to refresh which button
        // shows.
        if (!SKUHelper.IsFinal() && Input.GetKeyDown(KeyCode.T))
        {	
            GameVars.bingo.saveState.numTreasureOwned++;
            Start();
        }
        
        if (GameVars.bingo.IsLuckyCharmActive())
        {
            SetCharmActive(true);
        }
        else
        {
            SetCharmActive(false);
        }
    }
}
