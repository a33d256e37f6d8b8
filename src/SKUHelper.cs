/// <summary>
/// Which build this is: a release build is the final one that goes to the stores.
/// </summary>
public static class SKUHelper
{
    public static bool IsFinal()
    {
#if DEBUG
        return false;
#else
        return true;
#endif
    }
}
