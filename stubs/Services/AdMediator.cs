// Stand-in for the ad mediation SDK: a reward ad that plays to the end at once and reports back.
using UnityEngine;

public static class AdMediator
{
    /// <summary>
    /// Whether an ad is loaded and whether it is watched to the end; a test may clear either.
    /// </summary>
    public static bool rewardAdReady = true;
    public static bool rewardAdCompletes = true;

    public static bool CanShowRewardAd()
    {
        return rewardAdReady;
    }

    public static void ShowRewardAd(ISuccessOrFailHandler handler)
    {
        EngineHost.Log("ads: reward ad " + (rewardAdCompletes ? "completed" : "failed"));
        if (rewardAdCompletes)
        {
            AppsFlyerController.SendRewardAdCompleteEvent();
        }
        handler.SuccessOrFailCallback(rewardAdCompletes, rewardAdCompletes ? "completed" : "failed");
    }
}
