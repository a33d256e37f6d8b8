// Stands in for the AppsFlyer SDK's Unity plugin (static class AppsFlyer): records the setup and the events, and logs them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    static string devKey;
    static string appId;

    static AppsFlyer()
    {
        EngineHost.Resetting += () => { devKey = null; appId = null; };
    }

    public static void setAppsFlyerKey(string key)
    {
        devKey = key;
    }

    public static void setAppID(string id)
    {
        appId = id;
    }

    public static void init(string key, string callbackObjectName)
    {
        devKey = key;
        EngineHost.Log("appsflyer: init key=" + devKey + ", app_id=" + appId + ", callbacks=" + callbackObjectName);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string values = eventValues == null ? "" : string.Join(", ", eventValues.Select(kv => kv.Key + "=" + kv.Value));
        EngineHost.Log("appsflyer: " + eventName + " " + values);
    }
}
