/*
 * The object holding this script publishes itself as a static mask pool, and getAMask clones one
 * of its children, picked at random, into the scene root.
 */
using UnityEngine;

public class mask_placement : MonoBehaviour {

    public static GameObject listMasks;
    public static int count;

    void Awake() {
        listMasks = this.gameObject;
        count = transform.childCount;
    }

    public static GameObject getAMask() {
        int x = Random.Range(0, count);
        GameObject m = listMasks.transform.GetChild(x).gameObject;
        return Instantiate(m, null);
    }

    void Update() {

    }
}
