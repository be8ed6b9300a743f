/*
 * Drives an Animator's inverse kinematics toward scene transforms. On each IK pass it points the
 * head at HEAD_IK and pins each hand and foot to the position and rotation of its assigned target.
 * setAnim can swap the Animator at run time, and doNow turns the whole pass on or off.
 */
using UnityEngine;

public class GenericIks : MonoBehaviour
{
    public Animator animator;
    public Transform leftHandIK;
    public Transform rightHandIK;
    public Transform leftFootIK;
    public Transform rightFootIK;
    public Transform HEAD_IK;

    public bool MAINPLAYER; 
    public bool doNow = true;
    // Use this for initialization
    void Start ()
    {
		
	}

    /// <summary>
    /// Replaces the Animator that OnAnimatorIK writes to; while any target is assigned, animator
    /// must not be null during an IK pass.
    /// </summary>
    public void setAnim(Animator anim1)
    {
        animator = anim1;
    }
    void changePlayer()
    {
       

       
    }

	
	// Update is called once per frame
	void Update ()
    {
     
	}

    /// <summary>
    /// Unity calls this during the IK pass of the Animator on the same object; layerIndex is
    /// ignored, so every IK-enabled layer gets the same goals.
    /// </summary>
    public void OnAnimatorIK(int layerIndex)
    {
        if(doNow)
        {
            if(HEAD_IK)
            {
                animator.SetLookAtWeight(1);
                animator.SetLookAtPosition(HEAD_IK.position);
            }

            // Weights of 1 let the target fully override the animated pose; a goal whose target is
            // unset keeps its animation.
            if(leftHandIK)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandIK.position);
                animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandIK.rotation);
            }
            if (rightHandIK)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandIK.position);
                animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandIK.rotation);
            }
            if (leftFootIK)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 1);
                animator.SetIKPosition(AvatarIKGoal.LeftFoot, leftFootIK.position);
                animator.SetIKRotation(AvatarIKGoal.LeftFoot, leftFootIK.rotation);
            }
            if (rightFootIK)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, 1);
                animator.SetIKPosition(AvatarIKGoal.RightFoot, rightFootIK.position);
                animator.SetIKRotation(AvatarIKGoal.RightFoot, rightFootIK.rotation);
            }
        }
    
    }
}
