/*
 * On entering a trigger, moves this object to the transform returned by
 * portalScript.instance.findAnother, frontDist ahead of it, then blocks further teleports for
 * delay seconds. Water triggers fail the level 0.12 seconds later.
 */
using UnityEngine;

public class portalsPlayer : MonoBehaviour {
    bool once;
    float delay = 3;
    public float frontDist = 1;

    void Start() {

    }

    //for tele portals
    public void OnTriggerEnter(Collider other) {
        Transform p = portalScript.instance.findAnother(other.transform);
        if (p && !once) {
            once = true;
            transform.position = p.position;
            transform.position += p.forward * frontDist;

            Invoke("onceFalse", delay);
        }
        if (other.tag == "water") {
            Invoke("drowned", 0.12f);
        }
    }

    void onceFalse() { once = false; }

    void drowned() { gameController.instance.LevelFailed(gameController.failiures.drowned); }
}
