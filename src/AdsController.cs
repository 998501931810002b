/*
 * Keeps one ad object alive across scenes; at start it initialises Unity Ads and preloads an AdMob
 * interstitial. A normal video request falls back to the interstitial when Unity Ads is not ready,
 * while a rewarded request only records a failure. Outcomes are published in the static
 * videoResult string for callers to read, and each shown interstitial triggers loading of the next
 * one.
 */
using UnityEngine;
using System;

using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
public class AdsController : MonoBehaviour {

    /// <summary>
    /// Set by the first instance that wakes; later copies destroy themselves, so only one survives
    /// scene loads.
    /// </summary>
    public static AdsController _AdsController;

    string gameID = "YOUR_UNITY_ADS_GAME_ID";
    /// <summary>
    /// Holds the last outcome (Shown, Skipped, VideoFailed or the not-available message); this
    /// class never clears it, so a reader may see an earlier ad's result.
    /// </summary>
    public static string videoResult = string.Empty;
    static InterstitialAd interstitial;

    void Awake()
    {
        if (_AdsController == null)
        {
            // Passing the component keeps its whole GameObject across scene loads.
            DontDestroyOnLoad(this);
            _AdsController = this;
        }
        else if (_AdsController != this)
        {
            // DestroyImmediate removes the duplicate before its Start runs, so there is no second
            // initialisation or interstitial request.
            DestroyImmediate(gameObject);
        }
    }

    void Start()
    {
        RequestInterstitial();
        // false starts Unity Ads outside test mode; TestUnityInitialize passes true instead.
        Advertisement.Initialize(gameID, false);
    }

    void Update()
    {

    }

    /*----------------------------------------------------------------------------
     * Function Name: ShowAd
     * 
     * Description: Shows Ad.
     * 
     * Return Type: void
     * 
     ---------------------------------------------------------------------------*/

    public void ShowAd(string zone = "")
    {
        // zone is ignored; Show always receives an empty placement id.
        if (Advertisement.IsReady())
        {
            FlurryAnalyticsCheck.StartFlurry("NormalVideo");
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(string.Empty, options);
        }
        else
        {
            videoResult = "Ad is not available";
            // videoResult already reports the video as unavailable, even if the interstitial then
            // shows.
            SHOW_ADMOB_INTERSTITIAL();
        }
    }

    /*----------------------------------------------------------------------------
     * Function Name: RequestInterstitial
     * 
     * Description: Requests interstitial/admob Ad.
     * 
     * Return Type: void
     * 
     ---------------------------------------------------------------------------*/
    public void RequestInterstitial()
    {

        print("ReqAdmob");
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
        // Release the previous interstitial, then create a new one.
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }


    /*----------------------------------------------------------------------------
     * Function Name: ShowInterstitial
     * 
     * Description: Shows interstitial/admob Ad.
     * 
     * Return Type: void
     * 
     ---------------------------------------------------------------------------*/
    public void ShowInterstitial()
    {
        // When nothing is loaded yet (say the last load failed), a new request is made from here.
        if (interstitial.IsLoaded())
        {
            print("tester123");
            interstitial.Show();
            // Loads the next interstitial straight after showing, replacing the shared static
            // reference.
            RequestInterstitial();
        }
        else
        {
            print("tester");
            RequestInterstitial();
        }
    }

    /*----------------------------------------------------------------------------
     * Function Name: SHOW_UNITY
     * 
     * Description: SHOW_UNITY.
     * 
     * Return Type: void
     * 
     ---------------------------------------------------------------------------*/

    public void SHOW_UNITY()
    {
        ShowAd();

    }

    /*----------------------------------------------------------------------------
     * Function Name: SHOW_ADMOB_INTERSTITIAL
     * 
     * Description: Shows interstitial/admob Ad.
     * 
     * Return Type: void
     * 
     ---------------------------------------------------------------------------*/
    public void SHOW_ADMOB_INTERSTITIAL()
    {
        ShowInterstitial();
    }
    public void SHOW_REWARDED_UNITY()
    {
        ShowRewardedAd();
    }

    public void TestUnityInitialize()
    {
        Advertisement.Initialize(gameID, true);
    }

    public void RealUnityInitialize()
    {
        Advertisement.Initialize(gameID, false);
    }

    private void ShowRewardedAd()
    {
        // Uses the rewardedVideo placement and, unlike ShowAd, has no interstitial fallback.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            FlurryAnalyticsCheck.StartFlurry("RewardedVideo");
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            videoResult = "VideoFailed";
        }
    }
    /// <summary>
    /// Serves both normal and rewarded videos, so videoResult does not say which kind produced it.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                videoResult = "Shown";
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                videoResult = "Skipped";
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                videoResult = "VideoFailed";
                break;
        }
    }

}
