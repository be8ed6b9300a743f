/*
 * Rotates every direct child about axis by speed degrees on every second frame, so the spin
 * follows the frame rate.
 */
using UnityEngine;

 

 

public class rotateAllChilds : MonoBehaviour
{

public float speed;
    void Start1()
    {
        
    }

    public Vector3 axis = Vector3.up;
int frame;
    // Update is called once per frame
    void Update()
    {
        frame++;
        if(frame%2 == 0)
        for(int j = 0; j < transform.childCount; j++)
        {
            transform.GetChild(j).Rotate(axis * speed);
        }
    }
}
