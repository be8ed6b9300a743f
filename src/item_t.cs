/*
 * Marks an object with a numeric item type that pickup and collision code reads to choose how to
 * handle it.
 */
using UnityEngine;

public class item_t : MonoBehaviour 
{
    public int item_type_number;
	void Start1 () {
		
	}
	
	void Update1 () {
		
	}
}
