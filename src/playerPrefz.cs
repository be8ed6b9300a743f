/*
 * Wraps PlayerPrefs in static accessors for level progress, mode, cash, owned and selected guns
 * and items, session counts and high scores. Per-index data appends the index to a base key, so
 * gun 3 is stored under GUNS3, while the bare GUNS key holds the selected gun. A missing key reads
 * as 0, which means locked and no cash.
 */
using UnityEngine;


public class playerPrefz : MonoBehaviour {
    const string OpenLevels = "OPENLEVELS";
    const string CurrentLevel = "CURRENTLEVEL";
    const string Mode = "MODE";
    const string Once = "initOnce";

    const string GUNS = "GUNS";
    const string CASH = "CASH";
    const string ITEMS = "ITEMS";
    const string AllSwords = "AllSwords";
    const string AllAxes = "AllAxes";
    const string currentSword = "currentSword";
    const string currentAxe = "currentAxe";

    const string Sessions = "sessions";
    const string high_score = "high_score";
     
    public static void onceInADevice() {
        if (!PlayerPrefs.HasKey(Once)) {
            // Later runs check whether this marker key exists, not what value it holds.
            PlayerPrefs.SetInt(Once, 100);

            setOpenLevels(1);
            // Seeds CURRENTLEVEL1, the per-mode key for mode 1, not the bare CURRENTLEVEL key.
            setCurrentLevel(1, 1);

            // Gun 0 and item 0 start owned, so each shop has an owned first entry.
            unlockThisGun(0);
            unlockThisITEM(0);
        }
    }

    void Start() {

    }
    
    #region level
    public static int getOpenLevels() { return PlayerPrefs.GetInt(OpenLevels); }
    public static void setOpenLevels(int num) { PlayerPrefs.SetInt(OpenLevels, num); }

    public static int getMode() { return PlayerPrefs.GetInt(Mode); }
    public static void setMode(int num) { PlayerPrefs.SetInt(Mode, num); }

    /// <summary>
    /// This bare-key variant is private; public callers use the per-mode overload below.
    /// </summary>
    static int getCurrentLevel() { return PlayerPrefs.GetInt(CurrentLevel); }
    static void setCurrentLevel(int num) { PlayerPrefs.SetInt(CurrentLevel, num); }

    public static int getCurrentLevel(int mode) { return PlayerPrefs.GetInt(CurrentLevel + mode); }
    public static void setCurrentLevel(int mode, int num) { PlayerPrefs.SetInt(CurrentLevel + mode, num); }
    #endregion

    #region shop
    //guns
    public static bool gunIsUnlocked(int i) {
        // Any nonzero stored value counts as unlocked; unlocking writes 10 and locking writes 0.
        if (PlayerPrefs.GetInt(GUNS + i) == 0) { return false; }
        else { return true; }
    }
    public static void unlockThisGun(int i) { PlayerPrefs.SetInt(GUNS + i, 10); }
    public static void lockThisGun(int i) { PlayerPrefs.SetInt(GUNS + i, 0); }

    public static int getCurrentGun() { return PlayerPrefs.GetInt(GUNS); }
    public static void setCurrentGun(int x) { PlayerPrefs.SetInt(GUNS, x); }

    public static bool deductCash(int ded) {
        // Fails without any change when cash is short: with 50 stored, deducting 80 returns false,
        // while deducting 30 leaves 20.
        if (getCash() >= ded) {
            setCash(getCash() - ded);
            return true;
        } return false;
    }
    public static void setCash(int cashi) { PlayerPrefs.SetInt(CASH, cashi); }
    /// <summary>
    /// Reads, then writes, so adding to a missing key starts from 0.
    /// </summary>
    public static void addCash(int cashi) { PlayerPrefs.SetInt(CASH, getCash() + cashi); }
    public static int getCash() { return PlayerPrefs.GetInt(CASH); }

    //sword axes
    public static int getCurrentSword() { return PlayerPrefs.GetInt(currentSword); }
    public static void setCurrentSword(int x) { PlayerPrefs.SetInt(currentSword, x); }
    #endregion

    #region sessions
    public static int getSession(int x) { return PlayerPrefs.GetInt(Sessions + x); }
    public static void setSession(int x, int value) { PlayerPrefs.SetInt(Sessions + x, value); }
    /// <summary>
    /// Increments the counter for slot x, starting from 0 when it is unset.
    /// </summary>
    public static void addSession(int x) { PlayerPrefs.SetInt(Sessions + x, getSession(x) + 1); }

    public static int getHIGHSCORE(int mode) { return PlayerPrefs.GetInt(high_score + mode); }
    public static void setHIGHSCORE(int mode, int value) { PlayerPrefs.SetInt(high_score + mode, value); }

    /// <summary>
    /// Float scores use their own literal key prefix, kept apart from the integer high_score keys.
    /// </summary>
    public static float getHIGHSCOREf(int mode) { return PlayerPrefs.GetFloat("high_scoref" + mode); }
    public static void setHIGHSCOREf(int mode, float value) { PlayerPrefs.SetFloat("high_scoref" + mode, value); }
    #endregion

    //ITEMS
    public static bool ITEMIsUnlocked(int i) {
        if (PlayerPrefs.GetInt(ITEMS + i) == 0) { return false; }
        else { return true; }
    }
    public static void unlockThisITEM(int i) { PlayerPrefs.SetInt(ITEMS + i, 10); }
    public static void lockThisITEM(int i) { PlayerPrefs.SetInt(ITEMS + i, 0); }
    //gallons
    public static int getCurrentITEM() { return PlayerPrefs.GetInt(ITEMS); }
    public static void setCurrentITEM(int x) { PlayerPrefs.SetInt(ITEMS, x); }
}
