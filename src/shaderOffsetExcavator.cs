using DG.Tweening;
using UnityEngine;

public class shaderOffsetExcavator : MonoBehaviour {

    RCC_CarControllerV3 rcc;
    public Material mat;
    float speed;
    public float spdX;
    public Vector2 axis_;
    public float offset = 1f;
	// Use this for initialization
	void Start () {
	    
        // The car controller is cached here, but Update never reads it.
        rcc = GetComponentInParent<RCC_CarControllerV3>();
        
	}
	
	// Update is called once per frame
	void Update () {
        // offset must not be 0, or speed becomes infinite.
        speed = spdX / offset;
         // y is rescaled by axis_.y every frame. With axis_.y other than 1 the offset grows or
         // shrinks geometrically.
         mat.mainTextureOffset = new Vector2(mat.mainTextureOffset.x + (speed*  axis_.x),(axis_.y) * (mat.mainTextureOffset.y + speed));
    }
}
