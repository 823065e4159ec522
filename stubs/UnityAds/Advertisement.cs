// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): ready once initialized, every video plays to its end.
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
        static string gameId;

        public static bool isInitialized { get { return gameId != null; } }

        public static void Initialize(string id)
        {
            gameId = id ?? string.Empty;
            Console.WriteLine("[UnityAds] initialized for game " + gameId);
        }

        public static bool IsReady(string placementId = null)
        {
            return isInitialized;
        }

        public static void Show()
        {
            Show(null, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            // The placement id is ignored, and any show after Initialize reports Finished at once.
            // Real Unity Ads plays the video and may report Skipped.
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Console.WriteLine("[UnityAds] video " + (placementId ?? "video") + (isInitialized ? " shown: " : " not shown, not initialized: ") + result);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(result);
            }
        }

        internal static void Reset()
        {
            gameId = null;
        }
    }
}
