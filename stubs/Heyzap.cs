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

    // What each ad kind shares: its own listener, set last, that the ad's states are reported to.
    public class HZAd<T>
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        protected static void Report(params string[] states)
        {
            foreach (string state in states)
            {
                if (listener != null) listener(state, "default");
            }
        }
    }

    public class HZBannerAd : HZAd<HZBannerAd>
    {
        public static void ShowWithOptions(HZBannerShowOptions showOptions)
        {
            Debug.Log("Heyzap: showing a banner at the " + showOptions.Position);
            Report("loaded");
        }

        public static void Hide()
        {
            Debug.Log("Heyzap: hiding the banner");
        }
    }

    public class HZInterstitialAd : HZAd<HZInterstitialAd>
    {
        public static void Show()
        {
            Debug.Log("Heyzap: showing an interstitial");
            Report("show", "hide");
        }
    }

    public class HZIncentivizedAd : HZAd<HZIncentivizedAd>
    {
        // Set by a test for a video the user skips before its end.
        public static bool skipped;

        public static bool IsAvailable()
        {
            return HeyzapAds.started;
        }

        public static void Show()
        {
            Debug.Log("Heyzap: showing a rewarded video");
            Report("show", skipped ? "incentivized_result_incomplete" : "incentivized_result_complete", "hide");
        }
    }
}
