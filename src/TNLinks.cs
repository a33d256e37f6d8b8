using UnityEngine;

/// <summary>
/// Addresses the game opens outside itself.
/// </summary>
public static class TNLinks
{
    public const string FacebookPageUrl = "https://www.facebook.com/";

    public static void DoFacebookLike()
    {
        Application.OpenURL(FacebookPageUrl);
    }
}
