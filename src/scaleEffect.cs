using UnityEngine;

public class scaleEffect : MonoBehaviour {

    Vector3 sclV;
    public Vector3 origScale;
    public float time = 0.37f, scl = 1.1f;
    bool play, pauseB;

    void Start() {
        origScale = gameObject.transform.localScale;
        // Target is 1/11 larger than the start scale, e.g. 1 becomes about 1.0909.
        sclV = origScale + (origScale / 11);

        // pingPong loops forever between the start scale and the target.
        iTween.ScaleTo(gameObject, iTween.Hash("x", sclV.x, "y", sclV.y, "z", sclV.z, "time", time,
                                                                 "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        pauseB = false;
        play = true;
    }

    public void pause() {
        // play guards against calls made before Start has created the tween.
        if (!pauseB && play) {
            iTween.Pause(gameObject);
            pauseB = true;
        }
    }

    public void resume() {
        if (pauseB && play) {
            iTween.Resume(gameObject);
            pauseB = false;
        }
    }

    /// <summary>
    /// Pauses and snaps back to the original scale. A later resume continues the tween from where
    /// it paused.
    /// </summary>
    public void pauseStop() {
        if (play && !pauseB) {
            iTween.Pause(this.gameObject);
            pauseB = true;
            gameObject.transform.localScale = origScale;
        }
    }
}
