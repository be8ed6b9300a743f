/*
 * Turns this object every frame to face the head bone of the current player, which it finds once
 * in Start through gameController.
 */
using UnityEngine;

public class transform_l : MonoBehaviour {

    public Transform target_;        //player
    Transform head;                  //player's head

    void Start() {
        target_ = gameController.instance.currentPlayer.transform;
        head = target_.GetComponent<Animator>().GetBoneTransform(HumanBodyBones.Head);
    }
    
    void Update() {
        //transform2 follow target
        gameObject.transform.LookAt(head);
    }
}
