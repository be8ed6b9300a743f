/*
 * Spawns wreck effects at a given position and is reached through the static instance set in
 * Awake. Type A reuses a pool of wrecks held as children of typeA, cycling through them in order
 * and giving each an explosion force. Types B and C instantiate fresh bus or oil-tanker wrecks.
 */
using UnityEngine;

public class destuctions : MonoBehaviour 
{
    public static destuctions instance; 
    public GameObject typeA;
    public int indexTA;
    public ForceMode fmd;
    Rigidbody rb;
    public float eForce;
    public Vector3 ePos;
    public float eRadius;

    public GameObject bus;
    public GameObject oilTanker;

    void Awake () {
        instance = this;
    }
    void Start () {
        
    }

    public void destructVehicleA(Vector3 tp)
    {
         // The pool index wraps before use, so with three children indexTA runs 0, 1, 2, 0. The
         // reused wreck is reset to zero rotation and made dynamic again.
         if(indexTA >= typeA.transform.childCount)
         indexTA = 0;

        GameObject dest = typeA.transform.GetChild(indexTA).gameObject;
        dest.SetActive(true);
        dest.transform.position = tp;
        dest.transform.eulerAngles = Vector3.zero;

        rb = dest.GetComponent<Rigidbody>();
        rb.isKinematic = false;

       UnityStandardAssets.Effects.ExplosionPhysicsForce exF = dest.GetComponentInChildren<UnityStandardAssets.Effects.ExplosionPhysicsForce>();
       if(exF) 
       exF.EXP(eForce);
       
        indexTA++;
    }

    public void destructVehicleB(Vector3 tp)
    {
        Instantiate(bus,tp,bus.transform.rotation);
    }
    public void destructVehicleC(Vector3 tp)
    {
        Instantiate(oilTanker,tp,oilTanker.transform.rotation);
    }

    public float speedforc = 1f;

    public Vector3 vec = Vector3.forward;
    void Update123 () {
		
	}
}
