// Stand-in for the video ad service (UnityEngine.Advertisements): an ad is always ready, and
// showing one writes to the log and answers Finished.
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
        public static bool IsReady(string zoneId)
        {
            return true;
        }

        // A null zoneId means the default zone.
        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Video ad shown: " + (zoneId ?? "default zone"));
            options.resultCallback(ShowResult.Finished);
        }
    }
}
