// Stand-in for Unity 5's Unity Ads service (UnityEngine.Advertisements): shows nothing; its ad ends at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        static void ResetState() { initialized = false; }

        public static void Initialize(string appId, bool testMode = false) { initialized = true; }

        public static bool isReady(string zoneId = null) { return initialized; }

        // The ad "plays" and finishes at once; without Initialize it fails.
        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            if (options != null && options.resultCallback != null)
                options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
