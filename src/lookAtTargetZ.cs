/*
 * Turns this object toward target each physics step, either snapping straight to it (def) or
 * easing through a child helper (t1).
 */
using UnityEngine;

public class lookAtTargetZ : MonoBehaviour {

    //ak chcem aby zbran z pohladu FPS look normalne  ruka upGun
    public enum t {def,t1,t2}
    public t type;
    public float speed;
    public Transform target;
    private Transform lookHelper;
	// Use this for initialization
	void Start ()
    {
		if(type == t.def)
        {

        }
		if(type == t.t1)
        {
            lookHelper = new GameObject().transform;
            lookHelper.parent = transform;
            lookHelper.localPosition = Vector3.zero;
        }
	}
	


	void FixedUpdate ()
    {
		if(type == t.def)
        {
            transform.LookAt(target.position);
        }
        if (type == t.t1)
        {
            // The helper sits at this object's position, so its LookAt gives the wanted rotation;
            // with speed 10 the lerp covers 10% of the remaining turn each step.
            lookHelper.LookAt(target.position);
            transform.rotation = Quaternion.Lerp(transform.rotation,lookHelper.rotation,0.01f*speed);


        }

    }
}
