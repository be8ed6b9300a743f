/*
 * Ends a level once, as either a pass or a fail, and reacts to the outcome. Awake publishes the
 * instance for other scripts. Every pass or fail route, direct or delayed through a coroutine,
 * runs into LevelPassed or fail, which check and set levelEnded before showing their panel. Each
 * outcome then banks cash when a cashHandler exists, logs an analytics event with the current
 * level and shows an interstitial at the matching location. A pass also raises the count of open
 * levels, while the revive offer only shows its panel and leaves the level open.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class gameController : MonoBehaviour {

    public static gameController instance;

    public GameObject currentPlayer;

    public GameObject levelCompletePanel, levelFailedPanel, watchVideoPanel;
    public Text failReasonText;

    public enum failiures { drowned }

    /// <summary>
    /// Nothing here clears this once it is set.
    /// </summary>
    bool levelEnded;

    void Awake() {
        instance = this;
    }

    public void LevelPassed() {
        // A level ends once; later pass or fail calls change nothing.
        if (levelEnded) return;
        levelEnded = true;

        levelCompletePanel.SetActive(true);
        int level = playerPrefz.getCurrentLevel(1);
        // This only ever raises the count: finishing level 3 with 3 open makes 4 open, while with
        // 6 open it stays 6.
        if (level + 1 > playerPrefz.getOpenLevels()) playerPrefz.setOpenLevels(level + 1);
        // A scene may have no cashHandler, and the Unity object-to-bool check skips the banking
        // then.
        if (cashHandler.instance) cashHandler.instance.addAllCash();
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.LevelComplete, level);
        GVAdsManager.instance.showChartboostInterstitial(GVAdsManager.GVCBLocation.LevelComplete);
    }

    /// <summary>
    /// Both delayed overloads do the same thing. The coroutine runs on this object, so deactivating
    /// it before the delay ends drops the pass.
    /// </summary>
    public void LevelPassed(float delay) { StartCoroutine(passAfter(delay)); }
    public void LevelPassed_delay(float delay) { StartCoroutine(passAfter(delay)); }

    IEnumerator passAfter(float delay) {
        yield return new WaitForSeconds(delay);
        LevelPassed();
    }

    public void LevelFailed() { fail(null); }
    public void LevelFailed(failiures reason) { fail(reason.ToString()); }

    /// <summary>
    /// Does nothing unless the caller hands it to StartCoroutine. Unlike LevelFailed, the reason
    /// arrives as free text.
    /// </summary>
    public IEnumerator delayGameOver(float delay, string reason) {
        yield return new WaitForSeconds(delay);
        fail(reason);
    }

    void fail(string reason) {
        if (levelEnded) return;
        levelEnded = true;

        levelFailedPanel.SetActive(true);
        // With no reason, the text already in the panel stays as it is.
        if (reason != null) failReasonText.text = reason;
        if (cashHandler.instance) cashHandler.instance.addAllCash();
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.LevelFailed, playerPrefz.getCurrentLevel(1));
        GVAdsManager.instance.showChartboostInterstitial(GVAdsManager.GVCBLocation.LevelFail);
    }

    /// <summary>
    /// Offers a revive and does not end the level; the panel's buttons, set in the scene, call
    /// tankt_main_cont.resumeFromVideo, fuelHandling.refill or LevelFailed.
    /// </summary>
    public void LevelFailed_watchVideo() {
        // A level that has already ended offers no revive. levelEnded stays false here, so a later
        // pass or fail from the revive buttons still counts.
        if (levelEnded) return;
        watchVideoPanel.SetActive(true);
    }
}
