// Stand-in for the in-app purchase store (billing is not rebuilt): it is never initialized here, so
// nothing is ever bought. Only a test's own call may set purchasingInitialized.
using UnityEngine;

public sealed class IAP
{
    private static readonly IAP instance = new IAP();

    public static bool purchasingInitialized;

    public static IAP Inst()
    {
        return instance;
    }

    /// <summary>
    /// Empty: no product details ever arrive from a store here.
    /// </summary>
    public static string GetPriceString(string id)
    {
        return "";
    }

    /// <summary>
    /// There is no store to pay: the attempt is logged and nothing is granted.
    /// </summary>
    public void BuyProductID(string id)
    {
        EngineHost.Log("iap: BuyProductID " + id + (purchasingInitialized ? ": no store to pay, nothing bought" : ": purchasing not initialized, nothing bought"));
    }
}
