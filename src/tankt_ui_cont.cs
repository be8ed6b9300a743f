/*
 * Drives the vehicle HUD: it shows the UI root of the chosen mode, shows the bullet count of
 * tankt_main_cont and brings back the nitro button.
 */
using UnityEngine;
using UnityEngine.UI;

public class tankt_ui_cont : MonoBehaviour {

    public GameObject[] modeUI;     // one UI root per mode, mode 1 first
    public Text bulletsText;
    public GameObject nitroButton;

    public void init(int mode) {
        // Modes count from 1, so mode 2 selects modeUI[1].
        statics_.oneTrueAmongAll(modeUI, mode - 1);
    }

    public void updateBullets() {
        bulletsText.text = "" + tankt_main_cont.instance.totalBullets;
    }

    public void recoverNitroButton() {
        nitroButton.SetActive(true);
    }
}
