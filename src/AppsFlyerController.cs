/*
 * Sends app events to AppsFlyer, but only while JALNEMEX_GDPR.isJALNEMEX is true. Start sets the
 * dev key and the app identifier, then initialises the SDK. Each static Send method pairs an event
 * name with a revenue and currency dictionary and passes both to trackRichEvent. The Send methods
 * need no instance, and nothing here checks that Start has run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppsFlyerController : MonoBehaviour {

    /// <summary>
    /// Used for both setAppsFlyerKey and init in Start.
    /// </summary>
    static string devKey_JALNEMEX = "YOUR_APPSFLYER_DEV_KEY";

    void Start()
    {
        Debug.Log("Appsflyer 1");

        if (JALNEMEX_GDPR.isJALNEMEX)
        {
            Debug.Log("Appsflyer 2");

            AppsFlyer.setAppsFlyerKey(devKey_JALNEMEX);
            string id = Application.identifier;
            Debug.Log("Using Appsflyer id " + id);
            AppsFlyer.setAppID(id);

            // init comes after the key and app ID are set; the string names the object that
            // receives tracker callbacks.
            AppsFlyer.init(devKey_JALNEMEX, "AppsFlyerTrackerCallbacks");
        }
    }

    public static void SendPurchaseEvent(string id, string priceString, string currency)
    {

        if (!JALNEMEX_GDPR.isJALNEMEX)
        {
            return;
        }

        Debug.Log("AppsFlyer SendPurchaseEvent");


        // The product id itself becomes the event name, so each product is tracked as a separate
        // event with the price string passed through unchanged.
        string eventName = id;
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_revenue", priceString);
        eventValue.Add("af_currency", currency);

        AppsFlyer.trackRichEvent(eventName, eventValue);
    }

    public static void SendIntersitialEvent()
    {
        if (!JALNEMEX_GDPR.isJALNEMEX)
        {
            return;
        }

        Debug.Log("AppsFlyer SendIntersitialEvent");


        string eventName = "intersitial_ad_shown";
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        // Each interstitial shown reports a fixed revenue of 0.01 USD, whatever the ad actually
        // earned.
        eventValue.Add("af_revenue", "0.01");
        eventValue.Add("af_currency", "USD");

        AppsFlyer.trackRichEvent(eventName, eventValue);
    }


    public static void SendRewardAdCompleteEvent()
    {
        if (!JALNEMEX_GDPR.isJALNEMEX)
        {
            return;
        }

        Debug.Log("AppsFlyer SendRewardAdCompleteEvent");


        string eventName = "reward_ad_complete";
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_revenue", "0.015");
        eventValue.Add("af_currency", "USD");

        AppsFlyer.trackRichEvent(eventName, eventValue);
    }

    public static void SendLevelCompleteEvent()
    {
        var currentLand = GameVars.bingo.GetCurrentLand();
        var currentPath = GameVars.bingo.GetCurrentQuestPath();
        var currentLevelIndexInPath = GameVars.bingo.currentLevelIndex;
        // Example: land 2, path 1 and level index 3 give 2*1000 + 1*500 + 3 = 2503, so the event
        // is "level_completed_2503".
        int levelValue = currentLand * 1000 + currentPath * 500 + currentLevelIndexInPath;
        string eventName = "level_completed_" + levelValue;

        // The GameVars lookups above still run when this check returns early.
        if (!JALNEMEX_GDPR.isJALNEMEX)
        {
            return;
        }

        Debug.Log("AppsFlyer SendLevelCompleteEvent " + levelValue);

        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_revenue", "0");
        eventValue.Add("af_currency", "USD");

        AppsFlyer.trackRichEvent(eventName, eventValue);
    }
}
