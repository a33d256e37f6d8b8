/*
 * A map level button that shows its number, lock, dauber and completion prize, and hides its own
 * graphics when scrolled far off screen. On each refresh UI_LevelSelect sets the public fields and
 * calls SetLockedActive, SetDauberIndex and SetCompletedPrizeActive. Every frame it calls
 * UpdateFromController with the visible band.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelSelectButton : UI_Selectable_Base
{
    [SerializeField] public TextMeshProUGUI numberText;
    [SerializeField] public GameObject numToUnlockGO;
    
    [SerializeField] public TextMeshProUGUI unlockText;
    
    [SerializeField] public GameObject innerGO;
    [SerializeField] public GameObject glowGO;
    
    [SerializeField] public GameObject dauberGO;
    [SerializeField] public Image dauberImage;
    
    [SerializeField] public GameObject completedPrizeGO;
    [SerializeField] public GameObject topPartGO;
    [SerializeField] public GameObject lockedGO;

    private bool isVisible;
    private int dauberIndex;
    
    /// <summary>
    /// Set only by SetCompletedPrizeActive; LevelPressed reads it to claim the prize instead of
    /// starting the level.
    /// </summary>
    public bool prizeIsAvailable;

    public bool canAfford;
    public bool locked;
    
    public int cost;
    
    public int numCompletions;

    void Start()
    {
        isVisible = true;
    }

    public void SetLockedActive(bool isLocked)
    {
        lockedGO.SetActive(isLocked);
    }

    public void SetInteractable(bool interactable)
    {
        button.interactable = interactable;
    }
    
    /// <summary>
    /// Clears the prize flag and re-enables the button first, so each call fully resets that state.
    /// A completed level hides the top part and dauber, then either shows a claimable prize or,
    /// once the bonus is taken, stays non-interactable. An incomplete level shows the top part.
    /// </summary>
    public void SetCompletedPrizeActive(bool isActive, bool bonusHasBeenTaken)
    {
        prizeIsAvailable = false;
        SetInteractable(true);
        
        if (isActive)
        {
            completedPrizeGO.SetActive(false);
            topPartGO.SetActive(false);
            dauberGO.SetActive(false);

            if (!bonusHasBeenTaken)
            {
                completedPrizeGO.SetActive(true);
                prizeIsAvailable = true;
            }
            else
            {
                SetInteractable(false);
            }
        }
        else
        {
            completedPrizeGO.SetActive(false);
            topPartGO.SetActive(true);
        }
    }
    
    public void SetDauberIndex(int _dauberIndex)
    {
        dauberIndex = _dauberIndex;
        
        // -1 means this level has no dauber and hides the dauber slot.
        if (_dauberIndex == -1)
        {
            dauberGO.SetActive(false);
        }
        else
        {
            dauberGO.SetActive(true);
            dauberImage.sprite = GameVars.bingo.GetDauberSpriteUsingQuest(dauberIndex);
        }
    }
    
    /// <summary>
    /// Turns off rendering of every child Image and text while leaving the GameObject active, so
    /// its position can still be tested each frame.
    /// </summary>
    void SetAllImagesEnabled(bool _enabled)
    {
        foreach (Image image in GetComponentsInChildren<Image>())
        {
            image.enabled = _enabled;
        }

        foreach (TextMeshProUGUI text in GetComponentsInChildren<TextMeshProUGUI>())
        {
            text.enabled = _enabled;
        }
    }

    /// <summary>
    /// Acts only when crossing the band edges, so the GetComponentsInChildren scans run on
    /// transitions rather than every frame; isVisible starts true from Start.
    /// </summary>
    public void UpdateFromController(float minY, float maxY)
    {
        float y = transform.position.y;

        if (isVisible)
        {
            if (y < minY || y > maxY)
            {
                isVisible = false;
                SetAllImagesEnabled(isVisible);
            }
        }
        else
        {
            if (y >= minY && y <= maxY)
            {
                isVisible = true;
                SetAllImagesEnabled(isVisible);
            }
        }
    }
}
