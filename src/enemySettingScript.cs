/*
 * Attaches a random mask copy to the head bone of this object's humanoid Animator, if
 * useRandomMask is set and an Animator is present.
 */
using UnityEngine;

public class enemySettingScript : MonoBehaviour {
    Animator _animator;
    public bool useRandomMask = true;

    void Start1() {
        _animator = GetComponent<Animator>();
        if (useRandomMask && _animator) { placeMask(); }
    }

    void placeMask() {
        Transform head = _animator.GetBoneTransform(HumanBodyBones.Head);
        if (head != null) {
            GameObject mk = mask_placement.getAMask();
            // Parenting, then zeroing local position and rotation, seats the mask at the head
            // bone's origin.
            mk.transform.parent = head.transform;
            mk.transform.localPosition = Vector3.zero;
            mk.transform.localEulerAngles = Vector3.zero;
        } else { print("not found"); }
    }






}
