// Stand-in for the engine's ad service (UnityEngine.Advertisements, the old Advertisement API): plays an ad for adLength seconds of game time.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Seconds of game time an ad plays before it reports Finished.</summary>
        public static float adLength = 3f;
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }
        static int shown;

        public static void Initialize(string appId, bool testMode = false)
        {
            isInitialized = !string.IsNullOrEmpty(appId);
            Debug.Log("Advertisement: " + (isInitialized ? "initialized for game " + appId + (testMode ? " (test mode)" : "") : "no game id"));
        }

        public static bool IsReady(string placementId = null) => isInitialized && !isShowing;

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            string name = placementId ?? "default";
            if (!IsReady(placementId))
            {
                Debug.Log("Advertisement: " + name + " not ready");
                options?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            isShowing = true;
            int n = ++shown;
            Debug.Log("Advertisement: showing ad " + n + " (" + name + ", " + adLength + " s)");
            Engine.After(adLength, () =>
            {
                isShowing = false;
                Debug.Log("Advertisement: ad " + n + " finished");
                options?.resultCallback?.Invoke(ShowResult.Finished);
            });
        }

        /// <summary>Back to the state before Initialize (Engine.Reset drops a pending ad's end).</summary>
        internal static void Reset()
        {
            isInitialized = isShowing = false;
        }
    }
}
