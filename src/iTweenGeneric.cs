/*
 * Starts one iTween animation on this object at startup, chosen by mode, using the inspector's
 * time, delay, easing, loop type and local-space flag.
 */
using UnityEngine;

public class iTweenGeneric : MonoBehaviour
{
    public enum select {move,rotate,scale }
    public select mode;
    public Vector3 pos;
    public Vector3 rot;
    public float time;
    public float delay;
    public iTween.EaseType easeT;
    public iTween.LoopType loopT;
    public bool isLocal;



    // Use this for initialization
    void Start ()
    {
        // mode holds one value, so exactly one of these three branches runs; Update does nothing
        // afterward, and iTween runs the tween on its own.
        if(mode == select.rotate)
        {
            iTween.RotateTo(gameObject, iTween.Hash("x", rot.x, "y", rot.y, "z", rot.z, "time", time,"delay", delay,"isLocal",isLocal,"easetype",easeT,"looptype",loopT));
        }
        if(mode == select.move)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", pos.x, "y", pos.y, "z", pos.z, "time", time, "delay", delay, "isLocal", isLocal, "easetype", easeT, "looptype",loopT));
        }
        if(mode == select.scale)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", rot.x, "y", rot.y, "z", rot.z, "time", time, "delay", delay, "isLocal", isLocal, "easetype", easeT, "looptype", loopT));
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
