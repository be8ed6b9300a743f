/*
 * Drains a fuel level from 1 toward 0 on every physics step unless paused, and shows it on an
 * Image fill. When the fuel runs out it reports a level failure to gameController; refill restores
 * a full tank.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class fuelHandling : MonoBehaviour {

    public static fuelHandling instance;

    public Image fuelBar;
    [HideInInspector] public float currentfuel = 1f;
    public float rateToDecrease = 1f;

    [HideInInspector]public bool once;
    public bool pause;

    void Awake () {
        instance = this;
    }

	void Start () {
		
	}

    public void refill()
    {
        soundManager.playFuelSound();
        Handheld.Vibrate();
        currentfuel = 1f;
        once = false;
    }

    void  FixedUpdate()
    {
        if(pause)
        return;
        // Each fixed step removes rateToDecrease/10000. With a rate of 1 and a 0.02 s step, a full
        // tank lasts 10000 steps, or 200 s.
        currentfuel -= rateToDecrease/10000;
        if(fuelBar)
        {
        fuelBar.fillAmount = currentfuel;
        }

        // once makes the fail call fire a single time per tank; refill clears it.
        if(currentfuel <= 0f && !once)
        {
            once = true;
            gameController.instance.LevelFailed_watchVideo();
        }
    }
}
