// Stand-in for the Unity engine's scene loading and for the Unity Ads service, with only what the
// game's scripts call. No ads are fetched or shown.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Only asks: the next frame still runs the old scene, the frame after loads; the last request wins.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>Always ready; an ad "finishes" at the end of the next frame, never inside Show.</summary>
    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId, ShowOptions options) => Engine.Later(() => options.resultCallback?.Invoke(ShowResult.Finished));
    }
}
