/*
 * Shows Unity Ads videos on a timer, and optionally once at startup, then tracks whether the last
 * shown video has ended. Update calls ShowUnityAdsVideo, which starts playback only when the ad is
 * ready and registers HandleUnityAdShowResult as the result callback. That callback sends each
 * outcome to DoOnClosed or DoOnFail. Both reset the timer and set the finished flag that
 * LastVideoFinished exposes.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsHandler : MonoBehaviour
{
    public static AdsHandler Singleton = null;

    public bool showVideoInTheBeginning = false;
    public bool rewardedVideos = false;

    public float timeBetweenShowingVideos = 300.0f;
    float counterUntilNextVideo = 0.0f;

    bool lastVideoFinished = false;

	// Use this for initialization
	void Start ()
    {
        // Assigned in Start, so Singleton is still null for any caller that runs before this
        // component has started.
        Singleton = this;
	}
	
	// Update is called once per frame
	void Update ()
    {
		// Retried every frame until a show call succeeds, because only a successful
		// ShowUnityAdsVideo clears this flag.
		if(showVideoInTheBeginning == true)
        {
            ShowUnityAdsVideo(rewardedVideos);
        }

        counterUntilNextVideo = counterUntilNextVideo + Time.deltaTime;
        // The counter resets only on a successful show. Once the interval has passed, an ad that
        // is not ready is retried on every frame until it plays.
        if (counterUntilNextVideo >= timeBetweenShowingVideos)
        {
            ShowUnityAdsVideo(rewardedVideos);
        }
    }

    public bool LastVideoFinished
    {
        get
        {
            return lastVideoFinished;
        }
    }

    /// <summary>
    /// Returns true once Show has been called and false when the ad is not ready. The video's
    /// outcome arrives later through HandleUnityAdShowResult.
    /// </summary>
    public bool ShowUnityAdsVideo(bool rewarded)
    {
        if (rewarded == true)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                showVideoInTheBeginning = false;
                counterUntilNextVideo = 0.0f;
                // Cleared here and set true again only by the result callback, so
                // LastVideoFinished reads false while a video is playing.
                lastVideoFinished = false;
                var options = new ShowOptions { resultCallback = HandleUnityAdShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                Debug.Log("Advertisement not ready for rewarded");
                return false;
            }
        }
        else
        {
            // Readiness is checked with no placement id, while the show below uses the "video"
            // placement.
            if (Advertisement.IsReady())
            {
                showVideoInTheBeginning = false;
                counterUntilNextVideo = 0.0f;
                lastVideoFinished = false;
                var options = new ShowOptions { resultCallback = HandleUnityAdShowResult };
                Advertisement.Show("video", options);
            }
            else
            {
                Debug.Log("Advertisement not ready for normal");
                return false;
            }
        }

        return true;
    }

    public void DoOnClosed()
    {
        counterUntilNextVideo = 0.0f;
        showVideoInTheBeginning = false;
        lastVideoFinished = true;
    }

    public void DoOnFail()
    {
        counterUntilNextVideo = 0.0f;
        showVideoInTheBeginning = false;
        lastVideoFinished = true;
    }

    /// <summary>
    /// Finished and Skipped both count as closed, and Failed goes to DoOnFail. Both paths leave the
    /// same state behind: timer at zero, start flag off and the finished flag set.
    /// </summary>
    void HandleUnityAdShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                DoOnClosed();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                DoOnClosed();
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                DoOnFail();
                break;
        }
    }
}
