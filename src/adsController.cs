/*
 * Keeps a single persistent instance that hides its new-game canvas on wake, while any duplicate
 * destroys its own object.
 */
using UnityEngine;

public class adsController : MonoBehaviour {
    
    public static adsController instance;
    public bool next;
    public GameObject newGameCanvas;

    void Awake() {
        if (instance == null) {
            instance = this;
            // With next set, the main menu scene loads one second after the first instance wakes.
            if (next) { Invoke("loadMainMenu", 1); }
        } else if (instance != this) {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(instance);
        newGameActive(false);
    }

    public void newGameActive(bool v) { newGameCanvas.SetActive(v); }

    void loadMainMenu() { Application.LoadLevel(statics_.scene_number_mainMenu); }
}
