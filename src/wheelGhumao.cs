/*
 * Spins each tire about its local X axis by speed degrees every frame, regardless of frame time.
 */
using UnityEngine;

public class wheelGhumao : MonoBehaviour {

    public Transform[] tires;
    public float speed;
    public bool x_axis;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        for(int i=0; i<tires.Length; i++)
        {
            tires[i].transform.Rotate(new Vector3(speed, 0, 0));
        }
	}
}
