// Stand-in for the analytics SDK wrapper: each call is written to the host log instead of being sent.
using UnityEngine;

public static class TNAnalytics
{
    public static void LogEvent(string category, string action, string label)
    {
        EngineHost.Log("analytics: LogEvent " + category + " " + action + " " + label);
    }

    public static void LogScreen(string screenName)
    {
        EngineHost.Log("analytics: LogScreen " + screenName);
    }

    public static void PostAdvertisingIDStuff(string key)
    {
        EngineHost.Log("analytics: PostAdvertisingIDStuff " + key);
    }

    public static void GainCurrency(TNAnaltyicsCurrency currency, string source, int amount)
    {
        EngineHost.Log("analytics: GainCurrency " + currency + " " + source + " " + amount);
    }
}
