/*
 * Drives the main menu, the player-preferences store and the weapon shop through their public
 * entry points, then checks panels, mixer levels, saved keys, log lines and which scene loads
 * next. Menu and Shop create each component on an inactive GameObject, assign every field in the
 * Add callback and only then activate it, so the component's start-up code finds its references in
 * place. Every test begins with SceneKit.Reset, which starts a fresh log, replaces the ad and
 * analytics manager instances and turns music and sound back on. Tests that expect ad or analytics
 * lines also call MenuAdsTests.Plugins first.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuShopTests
{
    /// <summary>
    /// Builds a mainMenu with its panels, audio sources, icon images and mixers. The exit and
    /// more-games panels start hidden so a test can see them open. maxVolumeFx is 3, the vFX level
    /// the toggle test expects whenever sound is on.
    /// </summary>
    internal static mainMenu Menu()
    {
        GameObject g = SceneKit.Make("menu");
        mainMenu m = g.Add<mainMenu>(x =>
        {
            x.loadingPanel = new GameObject("loading"); x.PanelExit = new GameObject("exit"); x.PanelMoreGames = new GameObject("more");
            x.PanelExit.SetActive(false); x.PanelMoreGames.SetActive(false);
            x.bgSound = g.AddComponent<AudioSource>(); x.buttonSound = g.AddComponent<AudioSource>();
            x.I_Music = new GameObject("iM").AddComponent<Image>(); x.I_Sound = new GameObject("iS").AddComponent<Image>();
            x.S_MusicOff = new Sprite(); x.S_SoundOff = new Sprite();
            x.maxVolumeFx = 3; x.MainAudioMixer = new AudioMixer(); x.otherMasterAudioMixers = new[] { new AudioMixer() };
        });
        // Activation comes after every field is set. Tests still call StandIn.Step before checking
        // start-up results.
        g.SetActive(true);
        return m;
    }

    /// <summary>
    /// Fails the test when the mixer has no exposed parameter by that name, so a renamed parameter
    /// shows up as a failure instead of a silent 0.
    /// </summary>
    static float Vol(AudioMixer m, string p) { float v; Assert.True(m.GetFloat(p, out v)); return v; }

    static GameObject Go(string n) { return new GameObject(n); }

    /// <summary>
    /// Builds a shop whose list holds one child per price, so list child i is priced prices[i].
    /// type chooses the unlock set: the type 1 test checks guns and the type 2 test checks ITEMs.
    /// nextTask starts empty and each test wires it itself.
    /// </summary>
    static shop_script Shop(int type, params int[] prices)
    {
        GameObject list = Go("list"), g = SceneKit.Make("shop");
        // The children are made inactive; Shown reads back which one the shop turned on.
        for (int i = 0; i < prices.Length; i++) SceneKit.Make("w" + i, list.transform);
        shop_script s = g.Add<shop_script>(x =>
        {
            x.listWeapons = list.transform; x.pricesWeapons = prices; x.itemsTypes = type;
            x.buyButton = Go("buy"); x.selectButton = Go("select"); x.selected = Go("selected");
            x.lockImage = Go("lock"); x.playButton = Go("play"); x.buyPanel = Go("buyPanel"); x.panelPurchaseAfter = Go("short");
            // Both purchase panels start hidden so a test can tell whether buyButtonFunc or a
            // refused purchase opened them.
            x.buyPanel.SetActive(false); x.panelPurchaseAfter.SetActive(false);
            x.buyText = Go("bt").AddComponent<Text>(); x.buyMSG = Go("msg").AddComponent<Text>(); x.myCash = Go("cash").AddComponent<Text>();
            x.nextTask = new UnityEvent();
        });
        g.SetActive(true);
        // One step lets the shop pick and show its first item before the test inspects it.
        StandIn.Step();
        return s;
    }

    /// <summary>
    /// True when list child i is active, which is the item the shop is displaying.
    /// </summary>
    static bool Shown(shop_script s, int i) { return s.listWeapons.GetChild(i).gameObject.activeSelf; }

    [Fact]
    public void MenuStartSeedsFirstLaunchAndPlayLoadsLevelSelection()
    {
        // The canvas from MenuAdsTests.NewGame is the one the menu keeps visible at start and
        // hides behind the exit panel.
        SceneKit.Reset();
        MenuAdsTests.Plugins();
        GameObject canvas = MenuAdsTests.NewGame();
        mainMenu m = Menu();
        StandIn.Step();
        Assert.False(m.loadingPanel.activeSelf);
        Assert.True(canvas.activeSelf);
        // On an empty store the menu's start-up seeds first-launch defaults: one open level,
        // current level 1 under key 1, and gun 0 and item 0 unlocked.
        Assert.Equal(1, playerPrefz.getOpenLevels());
        Assert.Equal(1, playerPrefz.getCurrentLevel(1));
        Assert.True(playerPrefz.gunIsUnlocked(0) && playerPrefz.ITEMIsUnlocked(0));
        // playButton shows the loading panel at once and logs its ad and analytics lines. The
        // switch to build index 2 is only visible after the next step.
        m.playButton();
        Assert.True(m.loadingPanel.activeSelf);
        Assert.True(SceneKit.Logged("Chartboost: showing an interstitial at PlayBtn"));
        Assert.True(SceneKit.Logged("Flurry: event play-btn-click"));
        StandIn.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SettingsAndEscapeOpenExitPanelWithAdsAndNoOrYesClosesOrQuits()
    {
        SceneKit.Reset();
        MenuAdsTests.Plugins();
        GameObject canvas = MenuAdsTests.NewGame();
        mainMenu m = Menu();
        StandIn.Step();
        // Settings logs its click event and an interstitial and hides the canvas; ButtonNo_Exit
        // brings the canvas back.
        m.ButtonSettings();
        Assert.True(SceneKit.Logged("event settings-btn-click"));
        Assert.True(SceneKit.Logged("Heyzap: showing an interstitial"));
        Assert.False(canvas.activeSelf);
        m.ButtonNo_Exit();
        Assert.True(canvas.activeSelf);

        // With Escape held for one step the exit panel stays closed. It opens on the step after
        // the key is released, so this check spans two steps.
        StandIn.SetKey(KeyCode.Escape, true);
        StandIn.Step();
        Assert.False(m.PanelExit.activeSelf);
        StandIn.SetKey(KeyCode.Escape, false);
        StandIn.Step();
        Assert.True(m.PanelExit.activeSelf);
        Assert.False(canvas.activeSelf);
        Assert.True(SceneKit.Logged("event exit-btn-click"));
        // Two interstitials in total: one from the settings button and one from Escape.
        Assert.Equal(2, SceneKit.Log.FindAll(l => l.Contains("Heyzap: showing an interstitial")).Count);
        m.ButtonNo_Exit();
        Assert.False(m.PanelExit.activeSelf);
        Assert.True(canvas.activeSelf);
        // ButtonNo_Exit must not quit. The quit from ButtonYes_Exit is observed through the
        // Application.Quit log line.
        Assert.False(SceneKit.Logged("Application.Quit"));
        m.ButtonYes_Exit();
        Assert.True(SceneKit.Logged("Application.Quit"));
    }

    [Fact]
    public void MusicAndSoundTogglesSwitchFlagsIconsAndMixerVolumes()
    {
        SceneKit.Reset();
        // Music starts off, so start-up must show the off icon and set vM to -80. Sound is still
        // on from Reset, so vFX stays at maxVolumeFx (3) and the other mixer's Master at 5.
        statics_.music = false;
        mainMenu m = Menu();
        StandIn.Step();
        Assert.Same(m.S_MusicOff, m.I_Music.overrideSprite);
        Assert.Equal(-80, Vol(m.MainAudioMixer, "vM"));
        Assert.Equal(3, Vol(m.MainAudioMixer, "vFX"));
        Assert.Equal(5, Vol(m.otherMasterAudioMixers[0], "Master"));
        // Each toggle flips its flag, its icon and its mixer. Turning music on clears the override
        // sprite and sets vM to 1. Turning sound off shows the off icon and takes vFX and the
        // other Master to -80; turning it back on restores vFX to 3.
        m.music();
        Assert.True(statics_.music);
        Assert.Null(m.I_Music.overrideSprite);
        Assert.Equal(1, Vol(m.MainAudioMixer, "vM"));
        m.soundFX();
        Assert.False(statics_.sound);
        Assert.Same(m.S_SoundOff, m.I_Sound.overrideSprite);
        Assert.Equal(-80, Vol(m.MainAudioMixer, "vFX"));
        Assert.Equal(-80, Vol(m.otherMasterAudioMixers[0], "Master"));
        m.soundFX();
        Assert.Null(m.I_Sound.overrideSprite);
        Assert.Equal(3, Vol(m.MainAudioMixer, "vFX"));
    }

    [Fact]
    public void FirstLaunchDefaultsAreSeededOnceAndLevelsKeptPerMode()
    {
        SceneKit.Reset();
        // onceInADevice writes its defaults straight into PlayerPrefs, so they are checked here by
        // raw key name.
        playerPrefz.onceInADevice();
        Assert.Equal(1, PlayerPrefs.GetInt("OPENLEVELS"));
        Assert.Equal(1, PlayerPrefs.GetInt("CURRENTLEVEL1"));
        Assert.Equal(10, PlayerPrefs.GetInt("GUNS0"));
        Assert.Equal(10, PlayerPrefs.GetInt("ITEMS0"));
        playerPrefz.setOpenLevels(5);
        playerPrefz.setCurrentLevel(2, 3);
        playerPrefz.lockThisGun(0);
        // A second call must not overwrite later changes. Open levels stay 5, key 2's level stays
        // 3 and gun 0 stays locked, while key 1 keeps its seeded 1.
        playerPrefz.onceInADevice();
        Assert.Equal(5, playerPrefz.getOpenLevels());
        Assert.Equal(1, playerPrefz.getCurrentLevel(1));
        Assert.Equal(3, playerPrefz.getCurrentLevel(2));
        Assert.False(playerPrefz.gunIsUnlocked(0));
    }

    [Fact]
    public void CashRefusesShortDeductsAndPicksSessionsScoresKeepSeparateKeys()
    {
        SceneKit.Reset();
        playerPrefz.setCash(100);
        // A deduction larger than the balance returns false and leaves cash unchanged. A deduction
        // equal to the balance succeeds and leaves 0, so addCash(30) stores 30 under CASH.
        Assert.False(playerPrefz.deductCash(101));
        Assert.Equal(100, playerPrefz.getCash());
        Assert.True(playerPrefz.deductCash(100));
        playerPrefz.addCash(30);
        Assert.Equal(30, PlayerPrefs.GetInt("CASH"));

        // Unlocking index 2 or 3 leaves its neighbour locked, and the current gun or ITEM may
        // point at a locked index. Guns and ITEMs keep separate keys.
        playerPrefz.unlockThisGun(2);
        playerPrefz.setCurrentGun(1);
        playerPrefz.unlockThisITEM(3);
        playerPrefz.setCurrentITEM(2);
        Assert.True(playerPrefz.gunIsUnlocked(2) && !playerPrefz.gunIsUnlocked(1));
        Assert.True(playerPrefz.ITEMIsUnlocked(3) && !playerPrefz.ITEMIsUnlocked(2));
        Assert.Equal(1, playerPrefz.getCurrentGun());
        Assert.Equal(2, playerPrefz.getCurrentITEM());
        playerPrefz.lockThisITEM(3);
        Assert.False(playerPrefz.ITEMIsUnlocked(3));

        // Sessions, int high scores and float high scores are kept per index, and each reads 0
        // when never set.
        playerPrefz.addSession(1); playerPrefz.addSession(1);
        Assert.Equal(2, playerPrefz.getSession(1));
        Assert.Equal(0, playerPrefz.getSession(0));
        playerPrefz.setHIGHSCORE(1, 7);
        playerPrefz.setHIGHSCOREf(1, 2.5f);
        Assert.Equal(7, playerPrefz.getHIGHSCORE(1));
        Assert.Equal(2.5f, playerPrefz.getHIGHSCOREf(1));
        Assert.Equal(0, playerPrefz.getHIGHSCORE(2));
    }

    [Fact]
    public void ShopBrowsesBuysSelectsEarnsByVideoAndPlaysOn()
    {
        SceneKit.Reset();
        MenuAdsTests.Plugins();
        playerPrefz.setCash(100);
        Go("levels").AddComponent<levelSelection>();
        // Prices 0, 50 and 500 against 100 cash: item 0 is free and already selectable, item 1 is
        // affordable and item 2 is not.
        shop_script s = Shop(1, 0, 50, 500);
        s.nextTask.AddListener(s.zNextScene);
        Assert.True(Shown(s, 0) && !Shown(s, 1));
        Assert.True(s.selectButton.activeSelf && !s.buyButton.activeSelf);
        Assert.Equal("100$", s.myCash.text);

        // Moving right to the locked item 1 swaps select for buy, shows the lock and hides play.
        s.right();
        Assert.True(Shown(s, 1) && !Shown(s, 0));
        Assert.True(s.buyButton.activeSelf && s.lockImage.activeSelf && !s.playButton.activeSelf);
        s.buyButtonFunc();
        Assert.True(s.buyPanel.activeSelf);
        Assert.Equal("Do you want to purchase this item for 50$?", s.buyMSG.text);
        // Confirming pays 50 (100 to 50), unlocks gun 1 and makes it current as both gun and
        // sword. The log names it number 2, one above its list index.
        s.buyButtonYes();
        Assert.Equal(50, playerPrefz.getCash());
        Assert.True(playerPrefz.gunIsUnlocked(1));
        Assert.Equal(1, playerPrefz.getCurrentGun());
        Assert.Equal(1, playerPrefz.getCurrentSword());
        Assert.False(s.buyPanel.activeSelf);
        Assert.True(s.selectButton.activeSelf && !s.buyButton.activeSelf && !s.lockImage.activeSelf);
        Assert.Equal("50$", s.myCash.text);
        Assert.True(SceneKit.Logged("event vehicle-2-purchased"));
        Assert.True(SceneKit.Logged("event vehicle-2-selected"));

        // With MenuAdsTests.Plugins loaded, watchVideo adds 100 and refreshes the text (50 to
        // 150).
        s.watchVideo();
        Assert.Equal(150, playerPrefz.getCash());
        Assert.Equal("150$", s.myCash.text);
        Assert.True(SceneKit.Logged("event watch-video-EarnCoins"));

        // Stepping back to item 0 before PLAY_BUTTON makes gun 0 current again. The scene at build
        // index 3 is active one step later.
        s.left();
        s.PLAY_BUTTON();
        Assert.Equal(0, playerPrefz.getCurrentGun());
        StandIn.Step();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ShopWrapsRefusesShortCashBuysItemsAndPicksGallon()
    {
        SceneKit.Reset();
        // Cash 40 and current sword 2 are set before the shop starts, so it opens on item 2 rather
        // than item 0.
        playerPrefz.setCash(40);
        playerPrefz.setCurrentSword(2);
        shop_script s = Shop(2, 0, 50, 30);
        int next = 0;
        s.nextTask.AddListener(() => next++);
        // In type 2 even item 0, whose gun is unlocked, shows a buy button, because the ITEM set
        // decides ownership here. The purchase below unlocks ITEM 2 and not gun 2.
        Assert.True(Shown(s, 2) && s.buyButton.activeSelf);
        // right from the last item wraps to 0 and left from 0 wraps to 2, so two lefts land on
        // item 1.
        s.right();
        Assert.True(Shown(s, 0) && playerPrefz.gunIsUnlocked(0) && s.buyButton.activeSelf);
        s.left();
        s.left();
        Assert.True(Shown(s, 1));
        // Item 1 costs 50 against 40 cash: buyButtonYes opens the short-of-cash panel and changes
        // nothing else.
        s.buyButtonYes();
        Assert.True(s.panelPurchaseAfter.activeSelf);
        Assert.Equal(40, playerPrefz.getCash());
        Assert.False(playerPrefz.ITEMIsUnlocked(1));
        s.buyButtonNo();
        Assert.False(s.panelPurchaseAfter.activeSelf);

        s.right();
        // Item 2 costs 30, so cash drops to 10 and ITEM 2 is unlocked.
        s.buyButtonYes();
        Assert.True(playerPrefz.ITEMIsUnlocked(2) && !s.buyButton.activeSelf && s.selectButton.activeSelf);
        Assert.False(playerPrefz.gunIsUnlocked(2));
        Assert.Equal("10$", s.myCash.text);
        // This test never calls MenuAdsTests.Plugins, and here watchVideo leaves cash at 10.
        s.watchVideo();
        Assert.Equal(10, playerPrefz.getCash());

        // buttonGallon(1) makes ITEM 1 current and fires nextTask once, which the listener above
        // counts.
        s.buttonGallon(1);
        Assert.Equal(1, playerPrefz.getCurrentITEM());
        Assert.Equal(1, next);
    }
}
