/*
 * Holds process-wide static settings and scene indices, the audio flags the menu toggles, player
 * state carried between scenes, and small transform and platform helpers.
 */
using UnityEngine;

public class statics_ {

    public static GameObject currentPlayer;

    public static int totalLevels = 5;
    public static int MODE = 2;

    /// <summary>
    /// Build indices passed to scene loads: menu 1, level selection 2, gameplay 3.
    /// </summary>
    public static int scene_number_mainMenu = 1;
    public static int scene_number_levelSelection = 2;
    public static int scene_number_gamePlay = 3;

    public static bool music = true;
    public static bool sound = true;

    public static float UNI_VOLUME = 0.5f;
    public static int currentWeaponList = 1;

    public static bool AUTO_FIRE;
    public static int _currentWeaponDamage = 4, _currentWeaponStaminaCost = 1;

    public static string levelObjective;
    public static bool startCutscene1;

    public static Vector3 playerlastPosition;
    public static Quaternion playerlastRotation;
    public static bool GAMEPLAY_STARTED;

    #region homemade funcs 
    public static void posRotSet(Transform s, Transform d) {
        // Copies world position and rotation from d onto s; scale is left unchanged.
        s.transform.position = d.transform.position;
        s.transform.rotation = d.transform.rotation;
    }

    public static void oneTrueAmongAll(Transform p, int ind) {
        // Activates only the child at ind; an out-of-range ind, such as -1, deactivates all of
        // them.
        for (int a = 0; a < p.childCount; a++) {
            if (a == ind) { p.GetChild(a).gameObject.SetActive(true); }
            else { p.GetChild(a).gameObject.SetActive(false); }
        }
    }

    public static void oneTrueAmongAll(GameObject[] p, int ind) {
        for (int a = 0; a < p.Length; a++) {
            if (a == ind) { p[a].SetActive(true); }
            else { p[a].SetActive(false); }
        }
    }

    public static void rateUsS() {
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.RateUsBtn);
        if (Application.platform == RuntimePlatform.Android) {
            // On Android, opens the store listing built from this app's own identifier; on iPhone,
            // the native rate dialog is used instead.
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        } if (Application.platform == RuntimePlatform.IPhonePlayer) { GVNativeRateUs.openNativeRateUs(); }
    }

    public static bool platformPc() {
        // True only in the Windows or macOS editor, not in standalone builds.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
            return true;
        } else return false;
    }
    #endregion
}
