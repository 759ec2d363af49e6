// Stand-in for Unity Ads (UnityEngine.Advertisements): no network; an ad is ready once Initialize
// was called, shows nothing and finishes at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        // Read by the host: the placement shown last.
        public static string lastShown { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show()
        {
            Show("video", null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            lastShown = placementId;
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ShowResult.Finished);
            }
        }

        // For tests: back to not initialised.
        public static void Reset()
        {
            isInitialized = false;
            lastShown = null;
        }
    }
}
