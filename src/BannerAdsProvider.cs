/*
 * Creates one Reign banner ad for the whole app and shows or hides it. Start does nothing when
 * AdsManager.BannerEnabled is false. Its first run fills an AdDesc with per-platform settings and
 * creates the ad. Later instances in new scenes only make the existing ad visible. The ad and the
 * created flag are static, so all instances share the one banner that HideBanner and ShowBanner
 * toggle.
 */
using UnityEngine;

public class BannerAdsProvider : MonoBehaviour
{
    static BannerAdsProvider singleton;
    public string AdMobBannerId="xx";
    void Start()
    {
        // If banners are off before the first creation, ad stays null and every visibility method
        // is a no-op.
        if (!AdsManager.BannerEnabled)
        { return; }
        singleton = this;

        // Returning here keeps a second Reign ad from being created when another scene with a
        // provider loads.
        if (created)
        {
            if (ad != null) ad.Visible = true;
            return;
        }
        created = true;
        Reign.AdDesc desc = new Reign.AdDesc();
        desc.Testing = false;
        desc.Visible = true;
        desc.EventCallback = eventCallback;
        desc.UseClassicGUI = false;
        desc.GUIOverrideEnabled = false;
        desc.UnityUI_SortIndex = 1000;
        desc.Editor_AdAPI = Reign.AdAPIs.None;
        desc.Editor_AdGravity = Reign.AdGravity.BottomCenter;
        desc.Editor_AdScale = 2.0f;
        desc.Editor_MillennialMediaAdvertising_APID = string.Empty;
        desc.Editor_MillennialMediaAdvertising_AdGravity = Reign.AdGravity.BottomCenter;
        desc.WinRT_AdAPI = Reign.AdAPIs.MicrosoftAdvertising;
        desc.WinRT_MicrosoftAdvertising_ApplicationID = string.Empty;
        desc.WinRT_MicrosoftAdvertising_UnitID = string.Empty;
        desc.WinRT_MicrosoftAdvertising_AdGravity = Reign.AdGravity.BottomCenter;
        desc.WinRT_MicrosoftAdvertising_AdSize = Reign.WinRT_MicrosoftAdvertising_AdSize.Rectangle;
        desc.WP8_AdAPI = Reign.AdAPIs.MicrosoftAdvertising;
        desc.WP8_MicrosoftAdvertising_ApplicationID = string.Empty;
        desc.WP8_MicrosoftAdvertising_UnitID = string.Empty;
        desc.WP8_MicrosoftAdvertising_AdGravity = Reign.AdGravity.BottomCenter;
        desc.WP8_MicrosoftAdvertising_AdSize= Reign.WP8_MicrosoftAdvertising_AdSize.Size_300x50;
        desc.WP8_AdMob_UnitID= string.Empty;
        desc.WP8_AdMob_AdGravity = Reign.AdGravity.BottomCenter;
        desc.WP8_AdMob_AdSize = Reign.WP8_AdMob_AdSize.Banner_320x50;
        desc.BB10_AdAPI = Reign.AdAPIs.BlackBerryAdvertising;
        desc.BB10_BlackBerryAdvertising_ZoneID = string.Empty;
        desc.BB10_BlackBerryAdvertising_AdGravity = Reign.AdGravity.BottomCenter;
        desc.BB10_BlackBerryAdvertising_AdSize = Reign.BB10_BlackBerryAdvertising_AdSize.Banner;
        desc.BB10_MillennialMediaAdvertising_APID = string.Empty;
        desc.BB10_MillennialMediaAdvertising_AdGravity= Reign.AdGravity.BottomCenter;
        desc.BB10_AdScale = 2.0f;
        desc.iOS_AdAPI = Reign.AdAPIs.iAd;
        desc.iOS_iAd_AdGravity = Reign.AdGravity.BottomCenter;
        desc.iOS_AdMob_AdGravity = Reign.AdGravity.BottomCenter;
        desc.iOS_AdMob_UnitID = string.Empty;
        // The iOS AdMob size is picked once from the screen shape at creation: 728x90 when wider
        // than tall, else 468x60. Rotation does not change it.
        desc.iOS_AdMob_AdSize = Screen.width > Screen.height ? Reign.iOS_AdMob_AdSize.iPad_Banner_728x90 : Reign.iOS_AdMob_AdSize.iPad_Banner_468x60;
        desc.Android_AdAPI = Reign.AdAPIs.AdMob;
        // Android uses AdMob with the unit id set in the inspector.
        desc.Android_AdMob_UnitID = AdMobBannerId;
        desc.Android_AdMob_AdGravity = Reign.AdGravity.BottomCenter;
        desc.Android_AdMob_AdSize = Reign.Android_AdMob_AdSize.Banner_320x50;
        desc.Android_AmazonAds_ApplicationKey = string.Empty;
        desc.Android_AmazonAds_AdSize = Reign.Android_AmazonAds_AdSize.Banner_320x50;
        desc.Android_AmazonAds_AdGravity = Reign.AdGravity.BottomCenter;
        ad = Reign.AdManager.CreateAd(desc, adCreatedCallback);
    }

    private void refreshClicked()
    {
        if (ad != null)
            ad.Refresh();
    }

    private void visibilityClicked()
    {
        if (ad != null)
            ad.Visible = !ad.Visible;
    }

    /// <summary>
    /// Guarded against null, so this does nothing before an ad exists.
    /// </summary>
    public void HideBanner()
    {
        if (ad != null)
            ad.Visible = false;
    }

    public void ShowBanner()
    {
        if (ad != null)
            ad.Visible = true;
    }

    private void adCreatedCallback(bool succeeded)
    {
    }

    static void eventCallback(Reign.AdEvents adEvent, string eventMessage)
    {
    }

    /// <summary>
    /// Static, so every provider instance in any scene works on the same ad.
    /// </summary>
    static bool created = false;
    static Reign.Ad ad;
}
