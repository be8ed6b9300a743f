using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
    [Fact]
    public void SplashStartsSdksAndLoadsMenuKeepingPlugins()
    {
        SceneKit.Reset();
        GameObject plugins = SceneKit.Make("plugins");
        plugins.Add<DoNotDestroyAllPlugins>();
        plugins.Add<GVAdsManager>(a => a.HeyzapPubID = "pub");
        plugins.Add<GVAnalyticsManager>();
        plugins.Add<OneSignalInitialize>(o => o.appId = "app");
        GameObject canvas = SceneKit.Make("newGame");
        GameObject ads = SceneKit.Make("ads");
        ads.Add<adsController>(a => { a.next = true; a.newGameCanvas = canvas; });
        GameObject loader = SceneKit.Make("loader");
        loader.Add<nextSceneLoad>(n => n.delay_to_load = 5);
        plugins.SetActive(true); canvas.SetActive(true); ads.SetActive(true); loader.SetActive(true);

        StandIn.Run(0.5f);
        Assert.True(SceneKit.Logged("GameLaunch"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // A second Run of 0.6 seconds brings the total to 1.1, by which point the load has acted
        // and the active index reads 1.
        StandIn.Run(0.6f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(plugins);
        Assert.False(loader);

        // A second GVAdsManager that appears after boot is gone within one frame, and the static
        // instance still points at the one on the plugin object.
        GameObject second = SceneKit.Make("copy");
        second.Add<GVAdsManager>();
        second.SetActive(true);
        StandIn.Step();
        Assert.False(second);
        Assert.True(plugins.GetComponent<GVAdsManager>() == GVAdsManager.instance);
    }
}
