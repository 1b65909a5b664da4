// Stand-in for the Reign plug-in's banner and interstitial ads (outside code): shows nothing;
// callbacks the plug-in makes later are made at once.
namespace Reign
{
    public enum AdAPIs { None, MicrosoftAdvertising, BlackBerryAdvertising, iAd, AdMob }
    public enum AdGravity { BottomCenter }
    public enum AdEvents { Refreshed }
    public enum WinRT_MicrosoftAdvertising_AdSize { Rectangle }
    public enum WP8_MicrosoftAdvertising_AdSize { Size_300x50 }
    public enum WP8_AdMob_AdSize { Banner_320x50 }
    public enum BB10_BlackBerryAdvertising_AdSize { Banner }
    public enum iOS_AdMob_AdSize { iPad_Banner_468x60, iPad_Banner_728x90 }
    public enum Android_AdMob_AdSize { Banner_320x50 }
    public enum Android_AmazonAds_AdSize { Banner_320x50 }

    public delegate void AdCreatedCallbackMethod(bool succeeded);
    public delegate void AdEventCallbackMethod(AdEvents adEvent, string eventMessage);

    public class AdDesc
    {
        public bool Testing, Visible, UseClassicGUI, GUIOverrideEnabled;
        public AdEventCallbackMethod EventCallback;
        public int UnityUI_SortIndex;
        public AdAPIs Editor_AdAPI, WinRT_AdAPI, WP8_AdAPI, BB10_AdAPI, iOS_AdAPI, Android_AdAPI;
        public AdGravity Editor_AdGravity, Editor_MillennialMediaAdvertising_AdGravity, WinRT_MicrosoftAdvertising_AdGravity,
            WP8_MicrosoftAdvertising_AdGravity, WP8_AdMob_AdGravity, BB10_BlackBerryAdvertising_AdGravity,
            BB10_MillennialMediaAdvertising_AdGravity, iOS_iAd_AdGravity, iOS_AdMob_AdGravity, Android_AdMob_AdGravity,
            Android_AmazonAds_AdGravity;
        public float Editor_AdScale, BB10_AdScale;
        public string Editor_MillennialMediaAdvertising_APID, WinRT_MicrosoftAdvertising_ApplicationID, WinRT_MicrosoftAdvertising_UnitID,
            WP8_MicrosoftAdvertising_ApplicationID, WP8_MicrosoftAdvertising_UnitID, WP8_AdMob_UnitID, BB10_BlackBerryAdvertising_ZoneID,
            BB10_MillennialMediaAdvertising_APID, iOS_AdMob_UnitID, Android_AdMob_UnitID, Android_AmazonAds_ApplicationKey;
        public WinRT_MicrosoftAdvertising_AdSize WinRT_MicrosoftAdvertising_AdSize;
        public WP8_MicrosoftAdvertising_AdSize WP8_MicrosoftAdvertising_AdSize;
        public WP8_AdMob_AdSize WP8_AdMob_AdSize;
        public BB10_BlackBerryAdvertising_AdSize BB10_BlackBerryAdvertising_AdSize;
        public iOS_AdMob_AdSize iOS_AdMob_AdSize;
        public Android_AdMob_AdSize Android_AdMob_AdSize;
        public Android_AmazonAds_AdSize Android_AmazonAds_AdSize;
    }

    // A banner: Visible starts as the desc says; Refresh reports a new ad through the desc's EventCallback.
    public class Ad
    {
        readonly AdDesc desc;
        public bool Visible { get; set; }

        internal Ad(AdDesc desc) { this.desc = desc; Visible = desc.Visible; }

        public void Refresh()
        {
            if (desc.EventCallback != null) desc.EventCallback(AdEvents.Refreshed, null);
        }
    }

    public static class AdManager
    {
        public static Ad CreateAd(AdDesc desc, AdCreatedCallbackMethod createdCallback)
        {
            var ad = new Ad(desc);
            if (createdCallback != null) createdCallback(true);
            return ad;
        }
    }

    public enum InterstitialAdAPIs { AdMob }
    public enum InterstitialAdEvents { Cached, Shown, Clicked, Canceled, Error }

    public delegate void InterstitialAdCreatedCallbackMethod(bool succeeded);
    public delegate void InterstitialAdEventCallbackMethod(InterstitialAdEvents adEvent, string eventMessage);

    public class InterstitialAdDesc
    {
        public bool Testing, UseClassicGUI, GUIOverrideEnabled;
        public InterstitialAdEventCallbackMethod EventCallback;
        public int UnityUI_SortIndex;
        public InterstitialAdAPIs WP8_AdAPI, iOS_AdAPI, Android_AdAPI;
        public string WP8_AdMob_UnitID, iOS_AdMob_UnitID, Android_AdMob_UnitID, Android_Amazon_ApplicationKey;
    }

    // A fullscreen ad: Cache loads one (Cached); Show shows a cached one (Shown) and uses it up, else reports Error.
    public class InterstitialAd
    {
        readonly InterstitialAdDesc desc;
        bool cached;

        internal InterstitialAd(InterstitialAdDesc desc) { this.desc = desc; }

        public void Cache()
        {
            cached = true;
            Report(InterstitialAdEvents.Cached, null);
        }

        public void Show()
        {
            if (!cached) { Report(InterstitialAdEvents.Error, "Ad not cached"); return; }
            cached = false;
            Report(InterstitialAdEvents.Shown, null);
        }

        void Report(InterstitialAdEvents adEvent, string message)
        {
            if (desc.EventCallback != null) desc.EventCallback(adEvent, message);
        }
    }

    public static class InterstitialAdManager
    {
        public static InterstitialAd CreateAd(InterstitialAdDesc desc, InterstitialAdCreatedCallbackMethod createdCallback)
        {
            var ad = new InterstitialAd(desc);
            if (createdCallback != null) createdCallback(true);
            return ad;
        }
    }
}
