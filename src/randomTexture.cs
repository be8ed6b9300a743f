/*
 * Gives mat a randomly chosen texture from texs once, at Start.
 */
using UnityEngine;

public class randomTexture : MonoBehaviour {

    public Material mat;
    public Texture[] texs;


    
	// Use this for initialization
	void Start () {

        mat.mainTexture = texs[Random.Range(0, texs.Length)];


	}
	
}
