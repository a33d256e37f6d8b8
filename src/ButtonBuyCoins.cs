/*
 * Shows a localized "buy coins" label with the store price and starts that purchase on click. The
 * button removes itself when the purchasing system did not initialize.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public sealed class ButtonBuyCoins : MonoBehaviour
{
    [SerializeField] Button button;
    [SerializeField] TextMeshProUGUI infoText;

    string iapName = "buy_coins";

    void Start()
    {
        infoText.text = "";

        UIHelper.AddButton(button, ButtonPressed, true);

        // Destroy is deferred to the end of the frame, so the listener added above never fires.
        if (!IAP.purchasingInitialized)
        {
            Destroy(gameObject);
        }
    }

    void ButtonPressed()
    {
        IAP.Inst().BuyProductID(iapName);
    }

    /// <summary>
    /// Rebuilds the label every frame, so the price appears as soon as the store reports it.
    /// </summary>
    void Update()
    {
        if (IAP.Inst() == null)
        {
            infoText.text = "null iap";
            return;
        }

        string priceString = IAP.GetPriceString(iapName);

        string buyButtonText = LocalizationDatabase.GetAsset().TranslateString("loctxt_buy1000_coins") + " " + priceString;
        infoText.text = buyButtonText;
    }
}
