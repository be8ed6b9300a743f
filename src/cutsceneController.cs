/*
 * Plays the current level's cutscenes one after another. Each child of that level's group under
 * levelsObjects is one cutscene, and index counts how many have been shown. playCutscene activates
 * the next one and moves the camera to the pose of its first child. A coroutine then pauses time
 * for five seconds, hides the cutscene, calls the callback and advances index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class cutsceneController : MonoBehaviour
{
	public delegate void OnTaskComplete();
    public static cutsceneController instance;
    public GameObject cam;
    int index = 0;
    public Transform levelsObjects;
    int clevel;
    Transform currentCutscene;
    void Awake(){
    	// Levels are 1-based, so level 3 reads child 2 of levelsObjects.
    	clevel = playerPrefz.getCurrentLevel(1);
		cam.SetActive(false);
    	instance = this;
	}
   
    void Start123()
    {
        
    }
    public bool cutsceneAvailable(){
    	try{
    		// For a level group with 2 children this is true while index is 0 or 1. A level with
    		// no group lands in the catch and gives false.
    		if(index < levelsObjects.GetChild(clevel-1).childCount)
    			return true;
    		return false;
    	}catch{
    		return false;
    	}
    	
    }
    void playCutscene(){
    	
    }
    public void playCutscene(OnTaskComplete callback){
    	try{
  
    	if(index < levelsObjects.GetChild(clevel-1).childCount){
			currentCutscene =  levelsObjects.GetChild(clevel-1).GetChild(index);
    	    currentCutscene.gameObject.SetActive(true);
			cam.transform.position = currentCutscene.GetChild(0).position;
    		cam.transform.rotation = currentCutscene.GetChild(0).rotation;	
    	}
		}catch{
			
		}
		StartCoroutine(afterCut(callback));
    }
	IEnumerator afterCut(OnTaskComplete cb){
		// Waits until a timeController exists, since the pause below goes through its instance.
		yield return new WaitUntil(()=>timeController.instance);
		
		timeController.instance.pause();
		cam.SetActive(true);
		yield return new WaitForSeconds(5);

		timeController.instance.resume();
		cam.SetActive(false);
		
		currentCutscene.gameObject.SetActive(false);
		cb();
		index++;
	}
    void Update1()
    {
        
    }
}
