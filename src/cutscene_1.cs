using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class cutscene_1 : MonoBehaviour
{
	public GameObject[] cams;
	public GameObject exa_body;
	public GameObject exa_part1;
	public GameObject exa_part2;
	public GameObject exa_snow;
	public GameObject truck_snow;
	public enum select { move, rotate, scale }
	[System.Serializable] public struct transition
	{
		public GameObject go;
		public iTween.EaseType eType;
		public iTween.LoopType lType;
		public select mode;
		public Vector3 pos;
		public Vector3 rot;
		public float time, delay;
		public bool isLocal;
	}
	public UnityEvent afterCutscene;
	public transition[] transes;
	int step;
	/// <summary>
	/// Each pass plays the transition at index step, then waits its delay plus time and restarts
	/// itself for the next index. With three entries the steps run at 0, then after entry 1's
	/// delay+time, and so on.
	/// </summary>
	IEnumerator Start () {
		
		// The short wait defers the first step past the frame the object is enabled.
		yield return new WaitForSeconds(0.0001f);
		// Only the first camera stays active, and this is reapplied on every pass.
		arrayF(cams,0);
		playTransition(step);
		step++;
		// step has already been incremented here, so the snow turns on once the second transition
		// (index 1) has started.
		if(step == 2)
		{
			exa_snow.gameObject.SetActive(true);
		}
		// Once every transition has been started, afterCutscene fires three seconds later. If
		// transes is empty, transes[0] throws before this point.
		if(step < transes.Length)
		{
			yield return new WaitForSeconds(transes[step].delay + transes[step].time);
			StartCoroutine(Start());
		}
		else
		{
			yield return new WaitForSeconds(3f);
			print("end");
			afterCutscene.Invoke();
		}
	}
	void arrayF(GameObject[] arr, int x)
	{
		for(int a = 0 ; a<arr.Length; a++)
		{
			if(a == x)
				arr[a].gameObject.SetActive(true);
			else
				arr[a].gameObject.SetActive(false);
		}
	}
	void playTransition(int index)
	{
		transition t1 = transes[index];
		if(t1.mode == select.rotate)
		{
			iTween.RotateTo (t1.go,iTween.Hash("x", t1.rot.x, "y", t1.rot.y, "z", t1.rot.z, "time", t1.time,"delay", t1.delay,"isLocal", t1.isLocal ,"easetype", t1.eType,"looptype", t1.lType));
		}
		if(t1.mode == select.move)
		{
			// Move and scale take their target from rot, not pos, so the rot field holds the
			// destination for all three modes.
			iTween.MoveTo (t1.go,iTween.Hash("x", t1.rot.x, "y", t1.rot.y, "z", t1.rot.z, "time", t1.time,"delay", t1.delay,"isLocal", t1.isLocal ,"easetype", t1.eType,"looptype", t1.lType));
		}
		if(t1.mode == select.scale)
		{
			iTween.ScaleTo (t1.go,iTween.Hash("x", t1.rot.x, "y", t1.rot.y, "z", t1.rot.z, "time", t1.time,"delay", t1.delay,"isLocal", t1.isLocal ,"easetype", t1.eType,"looptype", t1.lType));
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
