/*
 * Pulls coin-tagged objects toward this one for a limited time after usePowerFunction. A second
 * use while the power runs restarts the full duration rather than adding to it.
 */
using UnityEngine;

public class magnetPower : MonoBehaviour {

    public static magnetPower instance;

    public float duration = 10f;
    public float radius = 10f;
    public float speed = 20f;
    float timeLeft;

    void Awake() {
        instance = this;
    }

    public void usePowerFunction() {
        timeLeft = duration;
    }

    void Update() {
        // Stays idle until the power is used.
        if (timeLeft <= 0) return;
        timeLeft -= Time.deltaTime;

        // Pulls the active coins within radius toward the magnet.
        foreach (GameObject coin in GameObject.FindGameObjectsWithTag("coin")) {
            // Each coin moves at most speed times the frame time, so with speed 20 at 0.02 s it
            // closes 0.4 units a frame and stops on the magnet rather than overshooting.
            if (Vector3.Distance(coin.transform.position, transform.position) <= radius) {
                coin.transform.position = Vector3.MoveTowards(coin.transform.position, transform.position, speed * Time.deltaTime);
            }
        }
    }
}
