/*
 * Runs one powerup slot: a paid press spins blurred random sprites for blurTime seconds, then
 * reveals a powerup picked from the shared selection. Each press charges the cost for the current
 * swap count, up to three swaps, and Update refreshes the buy button every frame so its
 * affordability tracks cash.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public sealed class PowerupSelected : MonoBehaviour
{
    /// <summary>
    /// -1 means nothing has been picked yet.
    /// </summary>
    public int pickedPowerup = -1;

    [SerializeField]
    public UnityEngine.UI.Button button;

    [SerializeField]
    public GameObject blankGO;

    [SerializeField]
    public GameObject powerupGO;

    [SerializeField]
    public GameObject buyGO;

    [SerializeField]
    public GameObject notEnoughCashGO;

    [SerializeField]
    public Image iconImage;

    [SerializeField]
    public TMPro.TextMeshProUGUI powerupName;

    [SerializeField]
    public TMPro.TextMeshProUGUI buyInfoText;

    [SerializeField]
    public TMPro.TextMeshProUGUI powerupPriceText;

    [SerializeField]
    public Button buttonSelect;

    [SerializeField]
    public Image[] remainingImages;

    [SerializeField]
    public GameObject blurGO;

    [SerializeField]
    public GameObject blurInnerGO;

    [SerializeField]
    public List<Image> blurImages;

    [SerializeField]
    public float blurHolderOffset;

    [SerializeField]
    public float blurOffset;

    [SerializeField]
    public float blurAlpha;

    [SerializeField]
    public float blurTime;

    /// <summary>
    /// Caps presses; once three swaps are done the buy UI is hidden and the button disabled.
    /// </summary>
    private int maxSwaps = 3;
    public State state;
    public int numSwapsDone;
    private int index;
    private float timer;

    private List<int> powerupSelection;
    private UI_Powerups controller;

    public enum State
    {
        Initial,
        Picking,
        Selected,
    }

    /// <summary>
    /// Indexed by swaps done, so powerupCosts needs an entry for every count below maxSwaps.
    /// </summary>
    private int GetCurrentCost()
    {
        return GameVars.bingo.GameplaySettings().powerupCosts[numSwapsDone];
    }

    public void InitFromController(int _index, UI_Powerups _controller, List<int> _powerupSelection)
    {
        index = _index;
        controller = _controller;
        powerupSelection = _powerupSelection;

        UIHelper.AddButton(buttonSelect, SelectPressed, true);

        state = State.Initial;
        // The count is reset before SetBlank so the price shown is the first swap's cost.
        numSwapsDone = 0;
        SetBlank();
        pickedPowerup = -1;
        buyGO.SetActive(true);
        UpdateRemainingSwaps();
    }

    private void UpdateRemainingSwaps()
    {
        for (int i = 0; i < remainingImages.Length; i++)
        {
            Image im = remainingImages[i];
            // Images before numSwapsDone mark used swaps: after one swap of three, the first is
            // black and two stay white.
            if (i < numSwapsDone)
            {
                im.color = Color.black;
            }
            else
            {
                im.color = Color.white;
            }
        }
    }

    private void SelectPressed()
    {
        if (state == State.Picking)
        {
            // Presses during a spin are ignored, so one press buys one pick.
            return;
        }

        // The cost is read before numSwapsDone increments: with costs 10, 20, 30, the first press
        // charges 10 and the slot then shows 20.
        int currentCost = GetCurrentCost();
        if (GameVars.GetCash() < currentCost)
        {
            return;
        }

        timer = blurTime;
        state = State.Picking;
        SetBuyButton(false);
        GameVars.SpendCash(currentCost);
        numSwapsDone++;
        UpdateRemainingSwaps();

        // Slot index 0 plays "Spin1", so the audio group needs one key per slot.
        string audioKey = "Spin" + (index + 1);
        controller.audioGroup.Play(audioKey);
    }

    private void UpdateBuyButton()
    {
        // Skipped while the buy UI is hidden, which keeps it hidden during a spin.
        if (buyGO.activeInHierarchy)
        {
            SetBuyButton(true);
        }
    }

    private void SetBuyButton(bool active)
    {
        buyGO.SetActive(active);

        // With swaps left, the button is enabled unless cash is below the current swap cost, in
        // which case the not-enough-cash marker shows.
        if (numSwapsDone < maxSwaps)
        {
            notEnoughCashGO.SetActive(false);
            button.interactable = true;
            if (GameVars.GetCash() < GetCurrentCost())
            {
                notEnoughCashGO.SetActive(true);
                button.interactable = false;
            }
        }
        else
        {
            // At the cap everything is hidden regardless of the active argument.
            button.interactable = false;
            notEnoughCashGO.SetActive(false);
            buyGO.SetActive(false);
        }
    }

    private void Update()
    {
        UpdateBuyButton();

        if (state == State.Initial)
        {
            return;
        }

        if (state == State.Picking)
        {
            SetBlurSprite(TNRandom.RandBetweenInt(0, 5));

            timer -= Time.deltaTime;
            if (timer <= 0f)
            {
                // When the spin ends, the pick is made and shown before the state changes and the
                // buy button returns.
                timer = 0f;
                PickPowerup();
                SetPowerup(pickedPowerup);
                state = State.Selected;
                SetBuyButton(true);
            }
        }
    }

    public void SetBlurSprite(int _index)
    {
        blurGO.SetActive(true);
        blankGO.SetActive(false);
        powerupGO.SetActive(false);

        // The holder's y is reset each frame to blurHolderOffset.
        Vector3 pos = blurInnerGO.transform.localPosition;
        pos.y = blurHolderOffset;
        blurInnerGO.transform.localPosition = pos;

        PowerupDatabaseItem pItem = GlobalDatabase.GetAsset().powerupDatabase.GetItem(_index);

        int count = 0;
        foreach (Image im in blurImages)
        {
            im.sprite = pItem.GetUiLargeSprite();
            Transform tTrans = im.transform;
            Vector3 offsetPos = tTrans.localPosition;
            // Each image is stacked by its position in the list: with blurOffset 50, the images
            // sit at y 0, 50, 100.
            offsetPos.y = blurOffset * count;
            tTrans.localPosition = offsetPos;
            Color col = new Color(1f, 1f, 1f, blurAlpha);
            im.color = col;
            count++;
        }
    }

    private void PickPowerup()
    {
        pickedPowerup = GameVars.bingo.PickPowerupFromSelection(powerupSelection);
    }

    private void SetPowerup(int _index)
    {
        blurGO.SetActive(false);
        blankGO.SetActive(false);
        powerupGO.SetActive(true);

        PowerupDatabaseItem pItem = GlobalDatabase.GetAsset().powerupDatabase.GetItem(_index);

        iconImage.sprite = pItem.GetUiLargeSprite();

        powerupName.text = pItem.GetDisplayName();

        // numSwapsDone already counts this swap, so the price is for the next one; after the
        // third, no more swaps are offered.
        if (numSwapsDone < maxSwaps)
        {
            buyInfoText.text = LocalizationDatabase.GetAsset().TranslateString("loctxt_tap_to_swap");
            powerupPriceText.text = GetCurrentCost().ToString();
        }
        else
        {
            buyInfoText.text = LocalizationDatabase.GetAsset().TranslateString("loctxt_no_swaps_remaining");
            powerupPriceText.text = "";
        }
    }

    public void SetBlank()
    {
        blurGO.SetActive(false);
        blankGO.SetActive(true);
        powerupGO.SetActive(false);

        buyInfoText.text = LocalizationDatabase.GetAsset().TranslateString("loctxt_tap_for_powerup");
        powerupPriceText.text = GetCurrentCost().ToString();
    }
}
