// Stand-in for the in-app purchase store: not initialized here, so nothing is ever bought.
using System.Collections.Generic;
using UnityEngine;

public sealed class IAP
{
    private static readonly IAP instance = new IAP();

    /// <summary>
    /// False: the store never initializes here. Only a test's own call may set it.
    /// </summary>
    public static bool purchasingInitialized;

    /// <summary>
    /// The store's catalogue: the price it reports for each product the game sells.
    /// </summary>
    private static readonly Dictionary<string, string> prices = new Dictionary<string, string>
    {
        { "buy_coins", "$0.99" },
        { "quest_pack_1", "$1.99" },
        { "remove_ads", "$2.99" },
    };

    public static IAP Inst()
    {
        return instance;
    }

    /// <summary>
    /// Empty while the store is not initialized, as no product details have arrived.
    /// </summary>
    public static string GetPriceString(string id)
    {
        return purchasingInitialized ? prices[id] : "";
    }

    /// <summary>
    /// Grants the product when the store is initialized; otherwise the purchase fails and nothing changes.
    /// </summary>
    public void BuyProductID(string id)
    {
        if (!purchasingInitialized)
        {
            EngineHost.Log("iap: BuyProductID " + id + " failed: purchasing not initialized");
            return;
        }

        EngineHost.Log("iap: bought " + id);
        if (id == "buy_coins")
        {
            GameVars.AddCash(1000);
        }
        if (id == "quest_pack_1")
        {
            // Land 1 unlocks once land 0's token meter is full.
            GameVars.bingo.saveState.landTokens[0] = 1000;
        }
        if (id == "remove_ads")
        {
            GameVars.bingo.saveState.adsRemoved = true;
        }
        SaveData.LocalSaveAll();
        AppsFlyerController.SendPurchaseEvent(id, prices[id], "USD");
    }
}
