// The host's part for the game's first scenes: builds each scene in code as Unity loads one (objects
// inactive, components added, inspector fields set, then activated) and runs frames.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Set once scene 3 has loaded. The frame loop stops on it, and Main turns it into exit code 0.
    /// </summary>
    static bool done;

    static int Main()
    {
        // The handler is registered before the splash is built, so every later load, whichever
        // script starts it, builds its scene here. Each load arrives after the old scene's root
        // objects that are not kept across loads have been destroyed.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("== scene " + scene.buildIndex + " loaded");
            if (scene.buildIndex == 1) BuildMainMenu();
            if (scene.buildIndex == 2) BuildLevelSelection();
            // Scene 3 is not built, because reaching it is the goal of the run.
            if (scene.buildIndex == 3) done = true;
        };
        BuildSplash();
        for (int frame = 0; frame < 1000 && !done; frame++) StandIn.Step();
        // 1 means scene 3 never loaded within those frames.
        return done ? 0 : 1;
    }

    /// <summary>
    /// Objects start inactive so components can be added and fields set before any Awake or
    /// OnEnable runs. SetParent with false keeps the local position rather than the world one.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    static void BuildSplash()
    {
        Console.WriteLine("== scene 0 (splash)");
        GameObject plugins = Make("DoNotDestroyAllPlugins");
        plugins.AddComponent<DoNotDestroyAllPlugins>();
        GVAdsManager ads = plugins.AddComponent<GVAdsManager>();
        ads.HeyzapPubID = "example-publisher";
        ads.bannerPosition = GVAdsManager.AdMobBannerPosition.BOTTOM;
        plugins.AddComponent<GVAnalyticsManager>();
        plugins.AddComponent<OneSignalInitialize>().appId = "example-app";

        GameObject controller = Make("adsController");
        GameObject canvas = Make("newGameCanvas", controller.transform);
        // The canvas is active on its own but stays inactive in the hierarchy until its parent,
        // the controller, is switched on.
        canvas.SetActive(true);
        adsController ac = controller.AddComponent<adsController>();
        ac.next = true;
        ac.newGameCanvas = canvas;

        plugins.SetActive(true);
        controller.SetActive(true);
    }

    static void BuildMainMenu()
    {
        GameObject root = Make("mainMenu");
        mainMenu menu = root.AddComponent<mainMenu>();
        menu.loadingPanel = Make("loadingPanel", root.transform);
        menu.PanelExit = Make("PanelExit", root.transform);
        menu.PanelMoreGames = Make("PanelMoreGames", root.transform);
        menu.bgSound = root.AddComponent<AudioSource>();
        menu.buttonSound = root.AddComponent<AudioSource>();
        menu.I_Music = Make("I_Music", root.transform).AddComponent<Image>();
        menu.I_Sound = Make("I_Sound", root.transform).AddComponent<Image>();
        menu.S_MusicOff = new Sprite();
        menu.S_SoundOff = new Sprite();
        menu.MainAudioMixer = new AudioMixer();
        menu.otherMasterAudioMixers = new[] { new AudioMixer() };
        // Turned on before activation so the printout after the run shows whether mainMenu
        // switched it off.
        menu.loadingPanel.SetActive(true);
        root.SetActive(true);

        // 0.1 s at 0.02 s a frame is 5 frames, which lets Start, Update and short coroutines run
        // before the state is read back.
        StandIn.Run(0.1f);
        float music;
        // This reads 0 when "vM" was never set, because the failed lookup leaves music at its
        // default.
        menu.MainAudioMixer.GetFloat("vM", out music);
        Console.WriteLine("menu ready: loading panel " + (menu.loadingPanel.activeSelf ? "on" : "off") + ", music volume " + music);
        Console.WriteLine("-- the user presses Play");
        // Called from inside the load callback of scene 1. The pending load had already been
        // cleared before that callback ran, so a load this starts is handled at the end of the
        // next frame.
        menu.playButton();
    }

    static void BuildLevelSelection()
    {
        GameObject root = Make("levelSelection");
        levelSelection selection = root.AddComponent<levelSelection>();
        root.SetActive(true);
        // Prints the saved progress before leaving the scene.
        Console.WriteLine("-- current level " + playerPrefz.getCurrentLevel(1) + ", open levels " + playerPrefz.getOpenLevels());
        // realPlay loads statics_.scene_number_gamePlay, and the run only counts as done if that
        // index is 3.
        selection.realPlay();
    }
}
