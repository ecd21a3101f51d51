// Stand-in for the ads service (UnityEngine.Advertisements), not rebuilt: an ad is ready once
// Initialize has run, and Show shows nothing and reports that the ad was skipped.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady() { return initialized; }
        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Debug.Log("ad shown (stand-in)");
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Skipped);
        }
    }
}
