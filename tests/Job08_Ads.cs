/*
 * Tests banner, fullscreen and rewarded ads. BuildAds makes an AdsPrefabController root with a
 * banner provider and, if asked, a fullscreen provider, plus an AdsManager that resizes a main
 * panel and a banner panel. Host.SetScreen sets the size and dpi so the banner height can be
 * checked for each layout. The host clock is stepped around 45 s to find when a fullscreen ad
 * becomes cached and when a reward is ready.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class Job08_Ads : SceneTest
{
    RectTransform main, banner;

    GameObject BuildAds(bool fullscreenProvider)
    {
        GameObject root = Make("Ads", typeof(AdsPrefabController));
        Make("BannerAdsProvider", typeof(BannerAdsProvider)).transform.SetParent(root.transform);
        if (fullscreenProvider) Make("FullscreenAdsProvider", typeof(FullscreenAdsProvider)).transform.SetParent(root.transform);
        main = Make("MainPanel", typeof(RectTransform)).GetComponent<RectTransform>();
        banner = Make("BannerPanel", typeof(RectTransform)).GetComponent<RectTransform>();
        GameObject go = Make("AdsManager");
        go.SetActive(false);
        AdsManager m = go.AddComponent<AdsManager>();
        m.MainPanel = main;
        m.BannerPanel = banner;
        go.transform.SetParent(root.transform);
        go.SetActive(true);
        return root;
    }

    /// <summary>
    /// Reads BannerAdsProvider's private static "ad" field through reflection, since the test needs
    /// its Visible flag.
    /// </summary>
    static Reign.Ad BannerAd() { return (Reign.Ad)typeof(BannerAdsProvider).GetField("ad", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }

    void AssertBanner(float height)
    {
        // The banner panel grows by the height and the main panel shrinks by the same amount,
        // compared to three decimal places.
        Assert.Equal(height, banner.sizeDelta.y, 3);
        Assert.Equal(-height, main.sizeDelta.y, 3);
    }

    [Fact]
    public void BannerSizedByOrientationFullscreenThroughProviderRewardedEvery45s()
    {
        Host.SetScreen(1920, 1080, 320);
        BuildAds(true);
        Button reward = Make("Reward", typeof(Image), typeof(Button)).GetComponent<Button>();
        reward.onClick.AddListener(reward.gameObject.AddComponent<RewardedAds>().Click);
        Host.Frame();
        Assert.True(BannerAd().Visible);
        // Landscape at 320 dpi gives 50 × 2 × 2080 / 3000 ≈ 69.333, and portrait gives 90 × 2 ×
        // 2080 / 3000 = 124.8.
        AssertBanner(50f * 2f * 2080f / 3000f);
        Host.SetScreen(1080, 1920, 320);
        Host.Frame();
        AssertBanner(90f * 2f * 2080f / 3000f);

        // At 44 s no reward is ready. By 46 s the fullscreen provider reports Cached, and showing
        // the ad makes a reward ready.
        Host.Run(44f);
        Assert.False(AdsManager.IsRewardReady());
        Host.Run(2f);
        Assert.Equal(Reign.InterstitialAdEvents.Cached, FullscreenAdsProvider.LastStatus);
        AdsManager.ShowFullscreenAd();
        Assert.True(AdsManager.IsRewardReady());
        reward.onClick.Invoke();
        Assert.False(AdsManager.IsRewardReady());
        ShowResult? result = null;
        // The reward callback runs only when at least 45 s have passed since the last reward: it
        // stays null at 44 s and gives Finished at 46 s.
        AdsManager.ShowRewardAd(r => result = r);
        Host.Run(44f);
        AdsManager.ShowRewardAd(r => result = r);
        Assert.Null(result);
        Host.Run(2f);
        AdsManager.ShowRewardAd(r => result = r);
        Assert.Equal(ShowResult.Finished, result);
    }

    [Fact]
    public void ProfileOffHidesBannerAndFullscreenAds()
    {
        // With ads turned off, the banner keeps zero height, no banner ad exists and a fullscreen
        // request still marks the reward ready.
        AdsProfiler.AdsEnabled = false;
        BuildAds(false);
        Host.Run(46f);
        AssertBanner(0f);
        Assert.Null(BannerAd());
        AdsManager.ShowFullscreenAd();
        Assert.True(AdsManager.IsRewardReady());
    }

    [Fact]
    public void SmallScreenBannerUnityAdsFallbackAtMostEvery45sAndOneAdsObjectKept()
    {
        Host.SetScreen(480, 320, 0);
        GameObject ads = BuildAds(false);
        Host.Frame();
        // A 480×320 screen with dpi 0 gives 32 × 2080 / 800 = 83.2.
        AssertBanner(32f * 2080f / 800f);
        Host.Run(46f);
        // Without a fullscreen provider, a reward is not ready right after a show. A second show
        // 14 s later does not restart the wait, and the reward is ready 45.1 s after the first
        // show.
        AdsManager.ShowFullscreenAd();
        Assert.False(AdsManager.IsRewardReady());
        Host.Run(14f);
        AdsManager.ShowFullscreenAd();
        Host.Run(31.1f);
        Assert.True(AdsManager.IsRewardReady());

        Host.SetLevels("Menu", "Game");
        Host.BuildLevel = name => BuildAds(false);
        // The load builds a second ads root. The first survives and is the only
        // AdsPrefabController left.
        Application.LoadLevel(1);
        Host.Frames(2);
        Assert.True(ads);
        Assert.Single(Object.FindObjectsOfType<AdsPrefabController>());
    }
}
