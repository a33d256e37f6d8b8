// Stand-in for the publisher's GDPR/consent module: the flag the AppsFlyer calls wait for.
public static class JALNEMEX_GDPR
{
    /// <summary>
    /// True: this is the publisher's build and consent is given, so the AppsFlyer calls go out. A test
    /// may clear it.
    /// </summary>
    public static bool isJALNEMEX = true;
}
