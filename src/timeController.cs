/*
 * Counts a level's time down and fails the level when it runs out. startTimerLevel arms the timer,
 * addTime extends it, and pause and resume hold it. While the timer runs, Update subtracts the
 * frame time and refreshes the text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class timeController : MonoBehaviour {

    public static timeController instance;

    public Text timerText;

    public bool start;
    bool paused;
    float timeLeft;

    void Awake() {
        instance = this;
    }

    public void startTimerLevel(int seconds) {
        timeLeft = seconds;
        start = true;
        show();
    }

    public void addTime(int seconds) {
        timeLeft += seconds;
        show();
    }

    // Holds the countdown without touching start, so resume never starts a timer that was not running.
    public void pause() { paused = true; }
    public void resume() { paused = false; }

    void Update() {
        if (!start || paused) return;

        timeLeft -= Time.deltaTime;
        // The time is clamped to zero and the timer stopped first, so the failure fires once and
        // the text shows 0:00.
        if (timeLeft <= 0) {
            timeLeft = 0;
            start = false;
            gameController.instance.LevelFailed();
        }
        show();
    }

    void show() {
        // The time is rounded up, so 75.2 s left shows as 1:16, and 0:00 appears only once time is
        // out.
        int s = Mathf.CeilToInt(timeLeft);
        timerText.text = s / 60 + ":" + (s % 60).ToString("00");
    }
}
