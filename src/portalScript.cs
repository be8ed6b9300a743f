/*
 * Maps a portal to its partner among this object's children, with Awake publishing the instance
 * for other scripts.
 */
using UnityEngine;

/// <summary>
/// Its children are portals in pairs: 0-1, 2-3, ...
/// </summary>
public class portalScript : MonoBehaviour {

    public static portalScript instance;

    void Awake() {
        instance = this;
    }

    public Transform findAnother(Transform entered) {
        for (int i = 0; i < transform.childCount; i++) {
            if (transform.GetChild(i) == entered) {
                // An even index pairs with the next child and an odd one with the previous: child
                // 2 gives 3 and child 3 gives 2. A transform that is not a child gives null.
                return transform.GetChild(i % 2 == 0 ? i + 1 : i - 1);
            }
        }
        return null;
    }
}
