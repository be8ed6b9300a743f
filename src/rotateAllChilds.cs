using UnityEngine;

 

 

public class rotateAllChilds : MonoBehaviour
{

public float speed;
    void Start1()
    {
        
    }

    public Vector3 axis = Vector3.up;
int flg;
    // Update is called once per frame
    void Update()
    {
        flg++;
        // Rotates on every other frame, so the turning rate depends on the frame rate.
        if(flg%2 == 0)
        for(int j = 0; j < transform.childCount; j++)
        {
            transform.GetChild(j).Rotate(Vector3.zero + axis * speed);
        }
    }
}
