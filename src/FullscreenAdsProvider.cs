/*
 * Creates one Reign interstitial for the app and shows it at most once every 20 seconds. Start
 * builds the ad once, guarded by a static flag. eventCallback stores each Reign event in a static
 * status and re-caches after a cancel, a show or a click. ShowFullscreenAd only shows an ad when
 * that status is Cached, and AdsManager polls the status to call CacheAds when needed.
 */
using UnityEngine;
using System;


public class FullscreenAdsProvider : MonoBehaviour
{
    private static Reign.InterstitialAdEvents _lastStatus = Reign.InterstitialAdEvents.Canceled;

    /// <summary>
    /// Set when the class is first used, so no interstitial is shown during the first 20 seconds
    /// after that.
    /// </summary>
    private static long _lastTimeAdsShown = DateTime.Now.Ticks;

    private const float PER_AD_DELAY = 20.0f;

    public static Reign.InterstitialAdEvents LastStatus { get { return _lastStatus; } }

    public string IOSFullscreenId;
    public string AndroidFullscreenId;
    void Start()
    {
        if (created) return;
        created = true;
        Reign.InterstitialAdDesc desc = new Reign.InterstitialAdDesc();
        desc.Testing = false;
        desc.EventCallback = eventCallback;
        desc.UseClassicGUI = false;
        desc.GUIOverrideEnabled = false;
        desc.UnityUI_SortIndex = 1001;
        desc.WP8_AdAPI = Reign.InterstitialAdAPIs.AdMob;
        desc.WP8_AdMob_UnitID = string.Empty;
        desc.iOS_AdAPI = Reign.InterstitialAdAPIs.AdMob;
        desc.iOS_AdMob_UnitID = IOSFullscreenId;
        desc.Android_AdAPI = Reign.InterstitialAdAPIs.AdMob;
        desc.Android_AdMob_UnitID = AndroidFullscreenId;
        desc.Android_Amazon_ApplicationKey = string.Empty;
        ad = Reign.InterstitialAdManager.CreateAd(desc, createdCallback);
    }

    private void showAdClicked()
    {
        ad.Cache();
    }

    public void CacheAds()
    {
        ad.Cache();
    }

    /// <summary>
    /// Returns true whenever an ad is cached, even when the delay skips the show: 15 s after the
    /// last show it returns true without showing.
    /// </summary>
    public bool ShowFullscreenAd()
    {
        if (LastStatus == Reign.InterstitialAdEvents.Cached)
        {
            var nowTicks = DateTime.Now.Ticks;
            // Ticks are 100 ns units, so TimeSpan turns the difference straight into seconds.
            var sinceLastShown = new TimeSpan(nowTicks - _lastTimeAdsShown);
            if (sinceLastShown.TotalSeconds > PER_AD_DELAY)
            {
                ad.Show();
                _lastTimeAdsShown = nowTicks;
            }

            return true;
        }

        return false;
    }

    private void backClicked()
    {
        Application.LoadLevel("MainDemo");
    }

    private void createdCallback(bool success)
    {
        Debug.Log(success);
        if (!success)
        {
            Debug.LogError("Failed to create InterstitialAd!");
        }
    }

    static void eventCallback(Reign.InterstitialAdEvents adEvent, string eventMessage)
    {
        Debug.Log(adEvent);
        _lastStatus = adEvent;
        if (adEvent == Reign.InterstitialAdEvents.Error)
        {
            Debug.LogError(eventMessage);
        }

        // Re-caching after these events keeps a fresh ad ready; after Error the status stays Error
        // until AdsManager's loop calls CacheAds.
        if (adEvent == Reign.InterstitialAdEvents.Canceled)
            ad.Cache();

        if (adEvent == Reign.InterstitialAdEvents.Shown)
            ad.Cache();

        if (adEvent == Reign.InterstitialAdEvents.Clicked)
            ad.Cache();
    }

    void Update()
    {
        // Escape is also the Android back key, so back quits the app from any scene that holds
        // this object.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }



    static bool created = false;
    static Reign.InterstitialAd ad;
}
