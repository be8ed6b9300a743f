/*
 * Scrolls the ground along vect each frame and recycles its child patches into an endless loop.
 * Start stores each child as a patch along with its trigger child. When the tank reaches a
 * trigger, flow disables that trigger, re-enables the others, and moves the patch behind the
 * current one to the offset point on the patch ahead.
 */
using UnityEngine;

public class tankt_env_move : MonoBehaviour {

    public static tankt_env_move instance;
    public bool forward_b;
    int forward;
    public float speed;
    public Vector3 vect;
    public GameObject []patches;
    public Transform[] triggers_1;
    public int triggerChildNo;
    public int nextOffsetPosChildNo;
    int index_tr;
    int index_tr_previous;
    int index_tr_next;

    void Awake () {
        instance = this;
    }
    // Use this for initialization
	void Start () 
    {
        if(forward_b)
        forward = 1;
        else
        forward = -1;

        patches = new GameObject[transform.childCount];

        triggers_1 = new Transform[transform.childCount];

        

        for(int i = 0; i < transform.childCount ; i++)
        {
            patches[i] = transform.GetChild(i).gameObject;
            triggers_1[i] = patches[i].transform.GetChild(triggerChildNo);
        }
        
	}

    public void flow(Transform trn)
    {

        // If trn matches no trigger, index_tr keeps its previous value.
        for (int i = 0; i < triggers_1.Length; i++)
        {
            if(triggers_1[i] == trn)
            {
             index_tr = i;
             triggers_1[i].gameObject.SetActive(false);
            }
            else
            {
             triggers_1[i].gameObject.SetActive(true);            
            }
        }

        // Neighbours wrap around. With four patches, current 0 gives previous 3 and next 1, and
        // current 3 gives previous 2 and next 0.
        if(index_tr > 0)
            index_tr_previous = index_tr - 1;
            else
            index_tr_previous = triggers_1.Length - 1;
        
        if(index_tr < triggers_1.Length - 1)
            index_tr_next = index_tr + 1;
            else
            index_tr_next = 0;

        print(" --next: "+index_tr_next + " --curr: "+index_tr + " --old: "+index_tr_previous);

        // Moving the trailing patch in front of the next one keeps the patches in a ring ahead of
        // the tank.
        patches[index_tr_previous].transform.position = patches[index_tr_next].transform.GetChild(nextOffsetPosChildNo).transform.position;

        
    }
	
	// Update is called once per frame
	void Update () {
        transform.Translate(vect * (forward*speed* Time.deltaTime));
	}
}
