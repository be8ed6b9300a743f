/*
 * Publishes itself as a static instance and hands out its children by index; citizenWanders takes
 * one of them as its route.
 */
using UnityEngine;

public class waypointsC : MonoBehaviour {

    public static waypointsC instance;

    void Awake()
    {
        instance = this;
    }

    public Transform getWaypoints(int num)
    {
        if (transform.GetChild(num))
        {
            return transform.GetChild(num);
        }
        else
        {
            return null;
        }
    }
}
