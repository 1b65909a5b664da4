/*
 * Adjusts the layout for a bottom banner and drives full-screen and rewarded ads. On Awake it
 * fills empty Unity Ads ids and syncs BannerEnabled with the stored AdsProfiler flag. When ads are
 * off it collapses the banner strip. It also finds the scene's FullscreenAdsProvider and starts a
 * loop that keeps an interstitial cached. FixedUpdate compares width with height, and on a switch
 * between landscape and portrait it refreshes the banner and resizes MainPanel and BannerPanel.
 * Rewarded ads and the Unity Ads full-screen fallback share one static timestamp, so showing
 * either one blocks both for RewardFreq seconds.
 */
using UnityEngine.Advertisements;
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Менеджер показа/скрытия рекламных объявлений.
/// </summary>
public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Реклама включена/отключена.
    /// </summary>
    public static bool BannerEnabled = true;
    /// <summary>
    /// Панель с рекламой.
    /// </summary>
    public RectTransform BannerPanel;
    /// <summary>
    /// Основная панель пользовательского интерфейса.
    /// </summary>
    public RectTransform MainPanel;

    public string UnityAdsIdAndroid;
    public string UnityAdsIdIOS;

    /// <summary>
    /// Пауза между показом видеороликов.
    /// </summary>
    public static float RewardFreq = 45f;
    /// <summary>
    /// Текущая ориентация.
    /// </summary>
    private ScreenOrientation _currentOrientation;
    /// <summary>
    /// Ссылка на провайдер полноэкранной рекламы.
    /// </summary>
    private FullscreenAdsProvider _fullscreenAdsProvider;
    /// <summary>
    /// Время последнего показа рекламы.
    /// </summary>
    private static float _lastRewardTime;

    /// <summary>
    /// Screen dpi divided by 160, e.g. 320 dpi gives 2; it stays 1 when Unity reports dpi as 0,
    /// which keeps ChangeOrientation from dividing by zero.
    /// </summary>
    private float dpxRatio = 1;


    private void Awake()
    {
        if (string.IsNullOrEmpty(UnityAdsIdAndroid))
            UnityAdsIdAndroid = "UNITY_ADS_GAME_ID_ANDROID";
        if (string.IsNullOrEmpty(UnityAdsIdIOS))
            UnityAdsIdIOS = "UNITY_ADS_GAME_ID_IOS";
        if (BannerEnabled)
            BannerEnabled = AdsProfiler.AdsEnabled;

        // With ads off the strip gets zero height, and UpdateBanner hides any existing banner
        // because it hides first and shows only when enabled.
        if (!BannerEnabled)
        {
            SetBannerSize(0f);
            UpdateBanner();
        }

        if (Screen.dpi != 0)
        {
            dpxRatio = Screen.dpi/160;
        }

        var fullscreenAdsProviderGO = GameObject.Find("FullscreenAdsProvider");
        if (fullscreenAdsProviderGO != null)
            _fullscreenAdsProvider = fullscreenAdsProviderGO.GetComponent<FullscreenAdsProvider>();

        // Starts a self-rescheduling loop: the first check runs after 5 s, then one runs every 10
        // s.
        Invoke("_adsLoadedAssurer", 5f);

        if (!String.IsNullOrEmpty(UnityAdsIdAndroid))
        {
            Advertisement.Initialize(UnityAdsIdAndroid);
        }
    }


    /// <summary>
    /// Asks the provider to cache an interstitial whenever the last Reign event was not Cached,
    /// then schedules itself again; with no provider found it only reschedules.
    /// </summary>
    private void _adsLoadedAssurer()
    {
        if (_fullscreenAdsProvider != null)
        {
            if (FullscreenAdsProvider.LastStatus != Reign.InterstitialAdEvents.Cached)
                _fullscreenAdsProvider.CacheAds();
        }

        Invoke("_adsLoadedAssurer", 10);
    }

    /// <summary>
    /// Instance method, so the static ShowFullscreenAd can be chosen as a target of inspector-wired
    /// UnityEvents such as button clicks.
    /// </summary>
    public void ShowFullscreenAdLocal()
    {
        ShowFullscreenAd();
    }

    /// <summary>
    /// Проверить готовсть рекламы с вознаграждением к показу.
    /// </summary>
    /// <returns>true - реклама готова к показу.</returns>
    public static bool IsRewardReady()
    {
        // Example: last reward at 100 s, now 130 s; 30 < 45, so the method returns false whatever
        // the Unity Ads state.
        if (Time.realtimeSinceStartup - _lastRewardTime < RewardFreq)
            return false;

        return Advertisement.isReady();
    }

    /// <summary>
    /// Показать рекламу с вознаграждением.
    /// </summary>
    /// <param name="callback">Метод обратного вызова.</param>
    public static void ShowRewardAd(Action<RewardResult> callback)
    {
        if (!IsRewardReady())
            return;

        // The cooldown starts before the ad is shown, so a failed or skipped show still blocks the
        // next attempt for RewardFreq seconds.
        _lastRewardTime = Time.realtimeSinceStartup;

        string RewardedVideoPlacement = "rewardedVideoZone";
        if (Advertisement.isReady())
        {
            var options = new ShowOptions();

            // The callback gets the show result unchanged; the caller must decide from it whether
            // to grant a reward.
            options.resultCallback += result =>
            {
                callback(result);
            };

            Advertisement.Show(RewardedVideoPlacement, options);
        }
    }

    /// <summary>
    /// Показать полноэкранную рекламу.
    /// </summary>
    public static void ShowFullscreenAd()
    {
        // Reads the stored flag directly rather than BannerEnabled, so interstitials follow the
        // current setting.
        if (!AdsProfiler.AdsEnabled)
            return;

        var shownInternal = false;
        var fullscreenAdsProviderGO = GameObject.Find("FullscreenAdsProvider");
        if (fullscreenAdsProviderGO != null)
            shownInternal = fullscreenAdsProviderGO.GetComponent<FullscreenAdsProvider>().ShowFullscreenAd();

        if (!shownInternal)
        {
            // The fallback default placement both obeys and resets the rewarded cooldown.
            if (IsRewardReady() && Advertisement.isReady())
            {
                _lastRewardTime = Time.realtimeSinceStartup;
                Advertisement.Show();
            }
        }
    }

    /// <summary>
    /// Отслеживание изменения ориентации экрана.
    /// </summary>
    private void FixedUpdate()
    {
        if (!BannerEnabled)
            return;

        // A square screen matches neither branch and keeps its orientation. The starting value is
        // neither LandscapeLeft nor Portrait, so the first non-square frame always applies a
        // layout.
        if (_currentOrientation != ScreenOrientation.LandscapeLeft && Screen.width > Screen.height)
            ChangeOrientation(ScreenOrientation.LandscapeLeft);

        else if (_currentOrientation != ScreenOrientation.Portrait && Screen.width < Screen.height)
            ChangeOrientation(ScreenOrientation.Portrait);
    }

    /// <summary>
    /// Обновление параметров баннерной рекламы.
    /// </summary>
    public static void UpdateBanner()
    {
        // Hides, then shows again only if enabled; nothing happens when no BannerAdsProvider
        // object exists.
        var bannerAdsProvider = GameObject.Find("BannerAdsProvider");
        if (bannerAdsProvider!= null)
        {
            var banner = bannerAdsProvider.GetComponent<BannerAdsProvider>();
            banner.HideBanner();

            if (BannerEnabled)
            {
                banner.ShowBanner();
            }
        }
    }

    /// <summary>
    /// Обработка изменения ориентации.
    /// </summary>
    /// <param name="orientation"></param>
    private void ChangeOrientation(ScreenOrientation orientation)
    {
        UpdateBanner();
        _currentOrientation = orientation;
        // Uses height in density-independent units: 1080 px at 480 dpi gives 1080 / 3 = 360, which
        // is not above 400, so 32 is chosen.
        var screenHotizontalSize= Screen.height / dpxRatio;
        float width;
        if (screenHotizontalSize > 720)
        {
            width = 90f;//90
        }
        else
        {
            if (screenHotizontalSize > 400)
            {
                width = 50f;//50
            }
            else
            {
                width = 32f;//32
            }
        }
        SetBannerSize(width * ScreenUtils.DpxRatio() / ScreenUtils.ScaleRatio());
    }

    /// <summary>
    /// Изменение размера баннера.
    /// </summary>
    /// <param name="height">Новая высота</param>
    private void SetBannerSize(float height)
    {
        // Height 50 shrinks MainPanel by 50 and raises its centre by 25, so its lower edge moves
        // up 50 and leaves the strip that BannerPanel fills.
        MainPanel.sizeDelta = new Vector2(0, -height);
        MainPanel.localPosition = new Vector3(MainPanel.localPosition.x, height / 2);
        MainPanel.anchoredPosition= new Vector2(MainPanel.anchoredPosition.x, height / 2);

        BannerPanel.sizeDelta = new Vector2(0, height);
    }

}
