/*
 * Spins this object about its local up axis by speed degrees each frame, reversing the direction
 * every rotationChange seconds.
 */
using UnityEngine;

public class rotate_script : MonoBehaviour {
    public float speed = 0.1f;
    public float rotationChange = 5;

    void Start() {
        InvokeRepeating("changeR", rotationChange, rotationChange);
    }

    void Update() {
        transform.Rotate(Vector3.up * speed);
    }

    void changeR() {
        speed = speed * -1;
    }
}
