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
            // The rotation already applied on the x axis is added to speed, so the per-frame step
            // keeps growing.
            Vector3 rooation = tires[i].localEulerAngles;
            tires[i].transform.Rotate(new Vector3(rooation.x + speed, 0, 0));
        }
	}
}
