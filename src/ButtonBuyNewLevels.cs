/*
 * Offers the purchase of an extra level pack through IAP and shows the localized label with its
 * price. The button removes itself once land set 1 is unlocked or purchasing is unavailable.
 * Because the unlock check repeats every frame, the button disappears right after a purchase
 * completes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public sealed class ButtonBuyNewLevels : MonoBehaviour
{
    [SerializeField] Button button;
    [SerializeField] TextMeshProUGUI infoText;

    string iapName = "quest_pack_1";

    void Start()
    {
        infoText.text = "";

        UIHelper.AddButton(button, ButtonPressed, true);

        if (!IAP.purchasingInitialized)
        {
            Destroy(gameObject);
        }
        // Checked at start and again in Update, so an already-owned pack never shows the button.
        if (GameVars.bingo.IsLandSetUnlocked(1) == true)
        {
            Destroy(gameObject);
        }
    }

    void ButtonPressed()
    {
        IAP.Inst().BuyProductID(iapName);
    }

    void Update()
    {
        if (GameVars.bingo.IsLandSetUnlocked(1) == true)
        {
            // Destroy is deferred, so the rest of this Update still runs once in this frame.
            Destroy(gameObject);
        }

        if (IAP.Inst() == null)
        {
            infoText.text = "null iap";
            return;
        }

        string priceString = IAP.GetPriceString(iapName);

        string buyButtonText = LocalizationDatabase.GetAsset().TranslateString("[TRANS] Buy New Levels ") + " " + priceString;
        infoText.text = buyButtonText;
    }
}
