/*
 * Checks the menu, ads, analytics, push and purchase wiring through the lines each service writes
 * to SceneKit.Log, plus PlayerPrefs and panel states. Each fact resets SceneKit first. Facts that
 * need working services build the plugins object through Plugins before using the demo or menu.
 * The facts that skip it check the logged error path instead. Demo, NewGame and Iap activate their
 * objects and step a frame, so their components are ready when a test calls them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuAdsTests
{
    /// <summary>
    /// Banner auto-show is off, so a banner appears only when a test asks for one. The frame step
    /// lets both managers initialise before use.
    /// </summary>
    internal static GameObject Plugins(GVAdsManager.AdMobBannerPosition pos = 0)
    {
        GameObject p = SceneKit.Make("plugins");
        p.Add<GVAdsManager>(a => { a.HeyzapPubID = "pub"; a.showBannerAd = false; a.bannerPosition = pos; });
        p.Add<GVAnalyticsManager>();
        p.SetActive(true);
        StandIn.Step();
        return p;
    }

    internal static GameObject NewGame()
    {
        // The canvas is a plain object that adsController holds. The more-games test expects it
        // hidden while that panel is open.
        GameObject canvas = new GameObject("newGame"), g = SceneKit.Make("ads");
        g.Add<adsController>(a => a.newGameCanvas = canvas);
        g.SetActive(true);
        return canvas;
    }

    /// <summary>
    /// Makes a bare Text outside SceneKit that the demo writes its callback states into.
    /// </summary>
    static Text Label(string n) { return new GameObject(n).AddComponent<Text>(); }

    static AllPluginsDemo Demo()
    {
        GameObject d = SceneKit.Make("demo");
        AllPluginsDemo demo = d.Add<AllPluginsDemo>(x =>
        {
            x.TotalCoins = Label("coins"); x._bannerCallbackTxt = Label("b");
            x._interstitialcallbackTxt = Label("i"); x._IncentiveCallbackTxt = Label("r");
        });
        d.SetActive(true);
        StandIn.Step();
        return demo;
    }

    [Fact]
    public void AdButtonsShowBannerInterstitialChartboostRewardedAndTestSuite()
    {
        SceneKit.Reset();
        // Starts with 250 coins. One rewarded video adds 100, making 350, and a skipped one adds
        // nothing.
        PlayerPrefs.SetInt("totalcoins", 250);
        Plugins(GVAdsManager.AdMobBannerPosition.TOP);
        AllPluginsDemo demo = Demo();
        Assert.Equal("250", demo.TotalCoins.text);
        Assert.False(demo._interstitialcallbackTxt.gameObject.activeSelf);

        demo.ShowBanner();
        Assert.True(SceneKit.Logged("banner at the top"));
        Assert.Equal("Banner Ad State loaded", demo._bannerCallbackTxt.text);
        demo.HideBannerAd();
        Assert.True(SceneKit.Logged("hiding the banner"));

        bool pausedAtHide = false; int shows = 0;
        // The spy records the audio pause state at the hide callback, showing that audio is paused
        // during the interstitial and resumed afterwards.
        GVAdsManager.InterstitialCallBack spy = (s, t) => { if (s == "hide") pausedAtHide = AudioListener.pause; };
        // A per-call callback registered through ShowInterstitial sees exactly one "show".
        GVAdsManager.instance.ShowInterstitial((s, t) => { if (s == "show") shows++; });
        GVAdsManager.onInterstitialCallback += spy;
        demo.showInterstitial();
        GVAdsManager.onInterstitialCallback -= spy;
        Assert.True(pausedAtHide && shows == 1);
        Assert.False(AudioListener.pause);
        Assert.True(demo._interstitialcallbackTxt.gameObject.activeSelf);
        Assert.Equal("Interstitial Ad State hide", demo._interstitialcallbackTxt.text);

        demo.showChartboostInterstitial();
        Assert.True(SceneKit.Logged("Chartboost: showing an interstitial at LevelBtnClick"));
        demo.showRewardedVideo();
        Assert.Equal(350, PlayerPrefs.GetInt("totalcoins"));
        Assert.Equal("350", demo.TotalCoins.text);
        Assert.False(AudioListener.pause);
        Heyzap.HZIncentivizedAd.skipped = true;
        demo.showRewardedVideo();
        Heyzap.HZIncentivizedAd.skipped = false;
        Assert.Equal(350, PlayerPrefs.GetInt("totalcoins"));
        demo.showMediationTestSuit();
        Assert.True(SceneKit.Logged("mediation test suite"));

        // The interstitial state label stays visible for about 3 s and is hidden by 3.1 s, as is
        // the banner label.
        StandIn.Run(2.9f);
        Assert.True(demo._interstitialcallbackTxt.gameObject.activeSelf);
        StandIn.Run(0.2f);
        Assert.False(demo._interstitialcallbackTxt.gameObject.activeSelf);
        Assert.False(demo._bannerCallbackTxt.gameObject.activeSelf);
        demo.gameObject.SetActive(false);
    }

    [Fact]
    public void AdCallsBeforeSplashAwakeLogErrorAndShowNothing()
    {
        SceneKit.Reset();
        AllPluginsDemo demo = Demo();
        // Without Plugins, each call logs the splash error, no network shows anything, and coins
        // stay 0.
        demo.ShowBanner(); demo.HideBannerAd(); demo.showInterstitial();
        demo.showChartboostInterstitial(); demo.showRewardedVideo(); demo.showMediationTestSuit();
        Assert.True(SceneKit.Logged("LOAD SPLASH SCREEN ADMANAGER NOT WORKING..."));
        Assert.False(SceneKit.Logged("Heyzap: showing") || SceneKit.Logged("Heyzap: hiding") || SceneKit.Logged("Chartboost"));
        Assert.Equal(0, PlayerPrefs.GetInt("totalcoins"));
        Assert.Equal("0", demo.TotalCoins.text);
        demo.gameObject.SetActive(false);
    }

    [Fact]
    public void SplashCopiesDestroyThemselvesAndLoaderLoadsNextSceneAfterAbsDelay()
    {
        SceneKit.Reset();
        // Two splash objects start together. The second destroys itself, the first keeps both
        // singletons, and GameLaunch is logged once.
        GameObject a = SceneKit.Make("a"), b = SceneKit.Make("b");
        a.Add<GVAnalyticsManager>();
        a.Add<adsController>(x => x.newGameCanvas = new GameObject("c1"));
        b.Add<GVAnalyticsManager>();
        b.Add<adsController>(x => { x.next = true; x.newGameCanvas = new GameObject("c2"); });
        a.SetActive(true); b.SetActive(true);
        StandIn.Run(1.2f);
        Assert.False(b);
        Assert.True(GVAnalyticsManager.instance == a.GetComponent<GVAnalyticsManager>());
        Assert.True(adsController.instance == a.GetComponent<adsController>());
        Assert.Equal(1, SceneKit.Log.Count(l => l.Contains("event GameLaunch")));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        GameObject loader = SceneKit.Make("loader");
        // A delay of -0.5 acts as 0.5 s: the scene is still 0 at 0.4 s and becomes 1 at 0.6 s.
        // Activating the loader stores 1 under OPENLEVELS, and object a survives the load.
        loader.Add<nextSceneLoad>(n => n.delay_to_load = -0.5f);
        loader.SetActive(true);
        Assert.Equal(1, PlayerPrefs.GetInt("OPENLEVELS"));
        StandIn.Run(0.4f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        StandIn.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(a);
    }

    [Fact]
    public void AnalyticsLogsEventsByNameEnumAndNumberWithoutSign()
    {
        SceneKit.Reset();
        Plugins();
        AllPluginsDemo demo = Demo();
        GVAnalyticsManager.instance.LogEvent("custom-event");
        demo.LogEventEnumHelp();
        demo.LogEventEnumLevel();
        // A level number of -3 is logged as 3, and an event with no number uses 0.
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.LevelComplete, -3);
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.WeaponPurchased);
        Assert.True(SceneKit.Logged("Flurry: session started"));
        foreach (string e in new[] { "custom-event", "help-btn-click", "level-1-play", "level-3-complete", "weapon-0-purchased" })
            Assert.True(SceneKit.Logged("Flurry: event " + e), e);
        Assert.False(SceneKit.Logged("level--3"));
        demo.gameObject.SetActive(false);
    }

    [Fact]
    public void AnalyticsBeforeAwakeOnlyPrintsWithError()
    {
        SceneKit.Reset();
        // Before the splash has initialised analytics, the event name is only printed next to an
        // error, and nothing reaches Flurry.
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.ShopOpen);
        Assert.True(SceneKit.Logged("shop-open"));
        Assert.True(SceneKit.Logged("LOAD SPLASH SCREEN ANALYTICS NOT WORKING..."));
        Assert.False(SceneKit.Logged("Flurry"));
    }

    [Fact]
    public void PushStartsWithAppIdAndShowsNotificationsInFocus()
    {
        SceneKit.Reset();
        // Starting from None shows that initialising push switches in-focus display to
        // Notification.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.None;
        GameObject g = SceneKit.Make("push");
        g.Add<OneSignalInitialize>(o => o.appId = "app-42");
        g.SetActive(true);
        StandIn.Step();
        Assert.True(SceneKit.Logged("OneSignal: push started with app id app-42"));
        Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.inFocusDisplayType);
    }

    [Fact]
    public void RateUsAndMoreGamesOpenStorePagesPerPlatform()
    {
        SceneKit.Reset();
        Plugins();
        GameObject canvas = NewGame();
        mainMenu m = MenuShopTests.Menu();
        StandIn.Step();
        string id = Application.identifier;
        Application.platform = RuntimePlatform.Android;
        m.ButtonRate();
        Assert.True(SceneKit.Logged("event rateus-btn-click"));
        Assert.True(SceneKit.Logged("OpenURL: https://play.google.com/store/apps/details?id=" + id));
        m.ButtonMoreGames();
        Assert.True(m.PanelMoreGames.activeSelf);
        Assert.False(canvas.activeSelf);
        m.ButtonYes_MoreGames();
        Assert.True(SceneKit.Logged("OpenURL: https://play.google.com/store/apps/developer?id=SampleStudio"));
        Assert.False(m.PanelMoreGames.activeSelf);
        Assert.True(canvas.activeSelf);
        Application.platform = RuntimePlatform.IPhonePlayer;
        m.ButtonRate();
        Assert.True(SceneKit.Logged("OpenURL: market://details?id=" + id));
        // Returns to the editor platform so later steps and tests see the default. The demo's rate
        // button still opens the market link, making two.
        Application.platform = RuntimePlatform.WindowsEditor;
        Assert.Equal(3, SceneKit.Log.Count(l => l.Contains("OpenURL")));
        AllPluginsDemo demo = Demo();
        demo.openRateUs();
        Assert.Equal(2, SceneKit.Log.Count(l => l.Contains("OpenURL: market://details?id=" + id)));
        demo.gameObject.SetActive(false);
    }

    [Fact]
    public void RateAndMoreGamesInEditorLogEventButOpenNoUrl()
    {
        SceneKit.Reset();
        Plugins();
        mainMenu m = MenuShopTests.Menu();
        StandIn.Step();
        // In the editor the rate event is logged but no URL opens, and the more-games panel ends
        // closed.
        m.ButtonRate();
        m.ButtonMoreGames();
        m.ButtonYes_MoreGames();
        Assert.True(SceneKit.Logged("event rateus-btn-click"));
        Assert.False(SceneKit.Logged("OpenURL"));
        Assert.False(m.PanelMoreGames.activeSelf);
    }

    [Fact]
    public void NoAdsButtonShownUntilAdsFreeIsStored()
    {
        SceneKit.Reset();
        IAP_manager a = Iap();
        Assert.True(a.no_ads.gameObject.activeSelf);
        // Buying no-ads stores 10 under ADS_FREE and hides the button. A new manager reads the
        // stored value and hides it at start.
        a.no_adsFunction();
        Assert.False(a.no_ads.gameObject.activeSelf);
        Assert.Equal(10, PlayerPrefs.GetInt(IAP_manager.ADS_FREE));
        Assert.False(Iap().no_ads.gameObject.activeSelf);
    }

    static IAP_manager Iap()
    {
        GameObject g = SceneKit.Make("iap");
        IAP_manager c = g.Add<IAP_manager>(x => x.no_ads = new GameObject("noAds").AddComponent<Button>());
        g.SetActive(true);
        StandIn.Step();
        return c;
    }
}
