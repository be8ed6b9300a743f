/*
 * A global handle on the gameplay controls: Awake publishes the instance, and callers toggle the
 * whole controls panel or one control set by index.
 */
using UnityEngine;

public class gameUIController : MonoBehaviour {

    public static gameUIController instance;

    public GameObject controlsPanel;
    public GameObject[] controls_UI;    // 0 on-foot controls, 1 vehicle controls

    void Awake() {
        instance = this;
    }

    public void controls_UI_active(int index, bool value) {
        // The index must be 0 or 1 to match the two sets noted on the array.
        controls_UI[index].SetActive(value);
    }

    public void hideControls() { controlsPanel.SetActive(false); }
    public void showControls() { controlsPanel.SetActive(true); }
}
