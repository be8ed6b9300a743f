/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class healthBarZ : MonoBehaviour {
    
    void Start() {
        
    }
    
    void Update() {
        
    }
}
