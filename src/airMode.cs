/*
 * Switches a flying mode on and off from the "fly" button, using a power value from 0 to 1 that
 * drains while flying, refills otherwise and is shown in a fill bar. Update decides when to
 * switch, and actState applies a switch: it changes collisions between layers 9 and 16, toggles
 * the wing colliders and tweens two objects to their up or down local pose. The time counter is
 * shared by both switches, so neither can follow the previous one sooner than maxTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class airMode : MonoBehaviour {

    bool airMod;

    float time;
    public float maxTime;


    [Header("UI & bar Settings:")]
    public Image flyBar;
    public float flyTotalTime;
    public float flyModPower;
    public float flyBar_decreaseRate, flyBar_increaseRate;

    [Header("Animation Settings:")]
    public GameObject toCarryOut_GO;
    public Vector3 locDown, locUp;
    public GameObject toScale_GO;
    public Vector3 sclDown, sclUp;
    public float timeToTrans = 1;

    public GameObject wingColliders;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if(flyBar)
            flyBar.fillAmount = flyModPower;

        // A manual toggle needs the cooldown to have passed and more than 0.095 power, in both
        // directions; with power at 0.09 the player can't take off yet, and also can't land by
        // hand.
        if (CnControls.CnInputManager.GetButtonDown("fly") && time > maxTime && flyModPower > 0.095f)
        {
            time = 0;
            airMod = !airMod;
            actState(airMod);
        }

        time += Time.deltaTime;



        if (airMod)
        {
            // The drain and refill rates are fixed amounts per frame, not scaled by deltaTime.
            flyModPower -= flyBar_decreaseRate;
            // Landing also waits for the cooldown: with maxTime 1, if power falls below 0.05 after
            // 0.5 s, flight lasts until 1 s while power sits clamped at 0.
            if(flyModPower < 0.05f && time > maxTime)
            {
                airMod = false;
                actState(airMod);
            }
        }
        else
        {
            flyModPower += flyBar_increaseRate;
        }
        flyModPower = Mathf.Clamp01(flyModPower);
    }

    public void actState(bool val)
    {
        Physics.IgnoreLayerCollision(9, 16, val);

        wingColliders.SetActive(val);

        if (val)
        {
            iTween.MoveTo(toCarryOut_GO.gameObject, iTween.Hash("position", locUp, "time", timeToTrans, "isLocal", true, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(toScale_GO.gameObject, iTween.Hash("scale", sclUp, "time", timeToTrans, "isLocal", true, "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveTo(toCarryOut_GO.gameObject, iTween.Hash("position", locDown, "time", timeToTrans, "isLocal", true, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(toScale_GO.gameObject, iTween.Hash("scale", sclDown, "time", timeToTrans, "isLocal", true, "easetype", iTween.EaseType.linear));
        }
    }
}
