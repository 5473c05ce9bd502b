/*
 * Shows Unity Ads placements and reports how they ended. ShowAd picks the plain or rewarded
 * placement, and shows it and logs an analytics event only if that placement is ready. The SDK
 * then calls HandleShowResult, which goes through OnAdComplete to raise OnShownResult, passing
 * true only for a finished ad.
 */
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine;

public static class AdController
{
    public delegate void ShownResult(bool allowContinue);
    public static event ShownResult OnShownResult;

    /// <summary>
    /// If the chosen placement is not ready, nothing is shown and no result callback runs, so
    /// OnShownResult subscribers get nothing for that call.
    /// </summary>
    public static void ShowAd(bool rewarded)
    {
        ShowOptions options;
        if (!rewarded)
        {
            if (Advertisement.IsReady("video")) {
                options = new ShowOptions {resultCallback = HandleShowResult}; // callback to handle ad results
                Debug.Log("Show unrewarded ad");
                Analytics.CustomEvent("AdStarted_unrewarded");
                Advertisement.Show("video", options);
            }
            else {
                Debug.LogWarning("Ads not ready for default zone");   
            }
        }
        else
        {   if (Advertisement.IsReady("rewardedVideo")) {
                options = new ShowOptions {resultCallback = HandleShowResult}; // callback to handle ad results
                Debug.Log("show rewarded ad");
                Analytics.CustomEvent("AdStarted_rewarded");
                Advertisement.Show("rewardedVideo", options);
            }
            else {
                Debug.LogWarning("Ads not ready for default zone");   
            }
        }
    }

    /// <summary>
    /// Finished maps to true, while Skipped and Failed both map to false, so listeners cannot tell
    /// a skip from a failure.
    /// </summary>
    private static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                OnAdComplete(true);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                OnAdComplete(false);
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                OnAdComplete(false);
                break;
        }
    }
    /// <summary>
    /// Public, so other code can raise the same result as an ad; with no subscribers the call does
    /// nothing.
    /// </summary>
    public static void OnAdComplete(bool finished)
    {
        if (OnShownResult != null)
            OnShownResult(finished);
    }
}
