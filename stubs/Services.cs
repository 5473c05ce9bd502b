// Stand-in for the Unity analytics and advertisement services: events are logged, and an advert
// is always ready and ends the way the player chose with the host's `ad` command.
using System;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Debug.Log("analytics: " + customEventName);
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>What the player does with the next advert; back to Finished once it is shown.</summary>
        public static ShowResult nextResult = ShowResult.Finished;

        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            Console.WriteLine("advert " + placementId + ": " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
