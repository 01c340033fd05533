/*
 * Counts calls to ShowRewardedAd and, on every third call, shows the "video" ad placement if it is
 * ready. The game stays frozen until HandleShowResult gets a result.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// The counter is static, so every AdsManager shares it and it keeps its value across scene
    /// loads.
    /// </summary>
    public static int count = 0;
    public void ShowRewardedAd()
    {
        count++;
        if (count==3)
        {
            if (Advertisement.IsReady("video"))
            {
                ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
                // The game is frozen while the ad plays; HandleShowResult restores time scale on
                // every result, even one given during Show.
                Time.timeScale = 0;
                Advertisement.Show("video", options);
            }
            // The counter resets on the third call even when no ad was ready, so the next chance
            // comes three calls later.
            count = 0;
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Time.timeScale = 1;
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                Time.timeScale = 1;
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                Time.timeScale = 1;
                break;
        }
    }
}
