/*
 * Starts an endless linear iTween ping-pong between the object's start scale and a scale one
 * eleventh larger. It also offers pause, resume, and a pause that snaps the object back to its
 * start scale.
 */
using UnityEngine;

public class scaleEffect : MonoBehaviour {

    Vector3 targetScale;
    public Vector3 origScale;
    public float time = 0.37f, scl = 1.1f;
    bool play, paused;

    void Start() {
        origScale = gameObject.transform.localScale;
        // Adding one eleventh means a scale of 1.1 pulses up to 1.2.
        targetScale = origScale + (origScale / 11);

        iTween.ScaleTo(gameObject, iTween.Hash("x", targetScale.x, "y", targetScale.y, "z", targetScale.z, "time", time,
                                                                 "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        paused = false;
        play = true;
    }

    public void pause() {
        // The flags keep Pause and Resume calls paired, so repeated calls are ignored.
        if (!paused && play) {
            iTween.Pause(gameObject);
            paused = true;
        }
    }

    public void resume() {
        if (paused && play) {
            iTween.Resume(gameObject);
            paused = false;
        }
    }

    public void pauseStop() {
        if (play && !paused) {
            iTween.Pause(this.gameObject);
            paused = true;
            gameObject.transform.localScale = origScale;
        }
    }
}
