/*
 * Places a coin particle system at the world point under a UI RectTransform, as seen through cam,
 * and plays it. coinsPlay recomputes the point on each call, so it follows the UI element if it
 * moves.
 */
using UnityEngine;

public class particlesController : MonoBehaviour {

    public ParticleSystem coins;
    public RectTransform rt;
    public Camera cam; 
    public Vector3 wPos; 
    void Start () {
        
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt,new Vector2(rt.position.x,rt.position.y),cam, out wPos); 
                 coins.transform.position = wPos;
    }
    public void coinsPlay()
    {
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt,new Vector2(rt.position.x,rt.position.y),cam, out wPos); 
                 coins.transform.position = wPos;
                 coins.Play();
    }

	
	void Update123 () {
		
	}
}
