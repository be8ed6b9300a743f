using UnityEngine;

public class carFwd : MonoBehaviour
{
    public float speed = 1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along the car's own forward axis at speed units per second, whatever the frame
        // rate.
        gameObject.transform.Translate(Vector3.forward * (speed * Time.deltaTime));
    }

	public void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Fire"){
			// Deactivating stops this fire object from triggering again.
			other.gameObject.SetActive(false);
			tankt_main_cont.instance.trafficCollision(gameObject.transform, true);
		}
	}
}
