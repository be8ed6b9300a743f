/*
 * Static helpers that show or hide the persistent new-game canvas, doing nothing while no
 * adsController instance exists.
 */
using UnityEngine;

public class adszManager : MonoBehaviour {

    public static void commonInEveryAwake() {
        if (adsController.instance != null) { adsController.instance.newGameActive(false); }
    }

    public static void newGames(bool val) {
        if (adsController.instance != null) { adsController.instance.newGameActive(val); }
    }

    public static void showVideo() {
        try {
        } catch { }
    }
}
