// Stand-in for the Heyzap ads SDK: each show writes what it shows to the log and reports its states to the listener set last.
using UnityEngine;

namespace Heyzap
{
    public class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        internal static bool started;

        public static void Start(string publisher_id, int options)
        {
            started = true;
            Debug.Log("Heyzap: started with publisher id " + publisher_id);
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: showing the mediation test suite");
        }
    }

    public class HZBannerShowOptions
    {
        public string Position = "bottom";
    }

    public class HZBannerAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void ShowWithOptions(HZBannerShowOptions showOptions)
        {
            Debug.Log("Heyzap: showing a banner at the " + showOptions.Position);
            if (listener != null) listener("loaded", "default");
        }

        public static void Hide()
        {
            Debug.Log("Heyzap: hiding the banner");
        }
    }

    public class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Show()
        {
            Debug.Log("Heyzap: showing an interstitial");
            if (listener != null) listener("show", "default");
            if (listener != null) listener("hide", "default");
        }
    }

    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static bool IsAvailable()
        {
            return HeyzapAds.started;
        }

        public static void Show()
        {
            Debug.Log("Heyzap: showing a rewarded video");
            if (listener != null) listener("show", "default");
            if (listener != null) listener("incentivized_result_complete", "default");
            if (listener != null) listener("hide", "default");
        }
    }
}
