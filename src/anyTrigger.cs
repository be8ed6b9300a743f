/*
 * Fires trigFunction whenever a collider tagged Player enters this object's trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class anyTrigger : MonoBehaviour
{
    public UnityEvent trigFunction;

    
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            trigFunction.Invoke();
        }
    }
}
