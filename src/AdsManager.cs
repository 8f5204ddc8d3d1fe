/*
 * Sets up Unity Monetization when the scene starts and shows a video ad placement on request.
 * Awake puts the instance in a static field so other scripts can reach it. Start initializes the
 * service and starts a coroutine that polls each frame until the placement is ready. ShowAdsNormal
 * shows the placement with a shared callback object whose finish handler logs the result, or
 * restarts the polling when no show-ad content is available.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Monetization;

public class AdsManager : MonoBehaviour
{

    public static AdsManager Instance;

    public bool WatchVideoAds;

    [Header("Monetization Params")]
    public string gameIdAndroid = "";
    public string gameIdIOS = "";

    public string videoId = "video";

   

    public bool testMode = true;
    ShowAdCallbacks adsCallBacks = new ShowAdCallbacks();
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        Monetization.Initialize(gameIdAndroid, testMode);
        CallVideoNormal();
    }

    Coroutine videoNormal;
    /// <summary>
    /// Stops any earlier polling coroutine before starting a new one, so only one wait runs at a
    /// time.
    /// </summary>
    public void CallVideoNormal()
    {
        if (videoNormal != null)
            StopCoroutine(videoNormal);
        videoNormal = StartCoroutine(WaitForAdNormal());
    }

    IEnumerator WaitForAdNormal()
    {
        // Yields one frame per check and ends once the placement named by videoId is ready.
        while (!Monetization.IsReady(videoId))
            yield return null;

    }

    public void ShowAdsNormal()
    {
        // The cast gives null when the content is missing or of another kind, which sends control
        // to the retry branch.
        ShowAdPlacementContent p = Monetization.GetPlacementContent(videoId) as ShowAdPlacementContent;
        if (p != null)
        {
            adsCallBacks.finishCallback = FinishCallback;
            p.Show(adsCallBacks);

        }
        else
        {
            CallVideoNormal();
        }
    }

    void FinishCallback(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.LogError("finish");
        }

        if (result == ShowResult.Failed)
        {
            Debug.LogError("Failed");
        }

        if (result == ShowResult.Skipped)
        {

            Debug.LogError("Skipped");
        }
    }
}
