using UnityEngine;

public class DoNotDestroyAllPlugins : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this object and its children alive across scene loads.
		DontDestroyOnLoad (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
