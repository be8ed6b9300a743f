/*
 * Runs a bin-collection loop. Start hides checkPoint2, gathers and hides every object tagged
 * dustbin, starts the level timer, and after 0.3 s puts checkPoint1 beside one random bin. An
 * outside caller invokes inTrigger when the car reaches a checkpoint, which freezes the car and
 * runs nextPickup or nextDrop by the static state. Mode 1 goes from bin to bin, while mode 2
 * alternates between a bin and checkPoint2, and both pay cash along the way.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class checkpoints_game : MonoBehaviour {

    public static checkpoints_game instance;

    /// <summary>
    /// Overwritten in Awake with playerPrefz.getCurrentLevel(1).
    /// </summary>
    public static int mode = 2; // 1- throw into dustbin; 2- drop the item

    /// <summary>
    /// Decides what inTrigger treats an arrival as: 1 runs nextPickup, anything else runs nextDrop.
    /// It is static, so Awake resets it to 1 on every scene load.
    /// </summary>
    public static int state = 1; // 1-throw, 2-drop

    public Transform primary;

    public Transform checkPoint1, checkPoint2;

    [Header("for UI:")]
    public Text scoreText;
    public GameObject ExtraTimeText;
    public Text cashText;

    [System.Serializable]
    public struct dustbins
    {
        public Transform db;
        public bool used;
    }

    /// <summary>
    /// Filled by getPrimaryPoints. currentBinIndex is the bin targetNext last picked, which
    /// nextPickup marks used and hides.
    /// </summary>
    dustbins[] allBins;
    int currentBinIndex;
    public GameObject Arrow;

    public GameObject animTruck;

    [HideInInspector]
    public int score = 0;

    void Awake()
    {

        mode = playerPrefz.getCurrentLevel(1);

        cashText.text = playerPrefz.getCash().ToString() + "$";



        instance = this;
        state = 1;
    }

    IEnumerator Start()
    {


        checkPoint2.gameObject.SetActive(false);
        
        // Bins must be collected before the delayed targetNext picks one.
        getPrimaryPoints();
        setTime();

        yield return new WaitForSeconds(0.3f);

        targetNext();
    }


    void setTime()
    {
        // For any mode other than 1 or 2, neither branch runs and no timer is started here.
        if (mode == 1)
        {
            timeController.instance.startTimerLevel(180); // 3mins   
        }

        if (mode == 2)
        {
            timeController.instance.startTimerLevel(220); // 220-secs
        }

    }


    void getPrimaryPoints()
    {


        GameObject[] found = GameObject.FindGameObjectsWithTag("dustbin");

        allBins = new dustbins[found.Length];

        for (int i = 0; i < found.Length; i++)
        {
            allBins[i].db = found[i].transform;
            // Every bin starts hidden, and targetNext shows only the one being targeted.
            allBins[i].db.gameObject.SetActive(false);

        }

    }


    /// <summary>
    /// Retries at random until an unused bin turns up; once every bin is used their used flags are
    /// cleared first, so a bin is always found.
    /// </summary>
    Transform getRandomDustbin()
    {
        if (System.Array.TrueForAll(allBins, b => b.used))
            for (int i = 0; i < allBins.Length; i++)
                allBins[i].used = false;

        // The chosen bin is kept by its index, so its used flag is set on the array element.
        int index = Random.Range(0, allBins.Length);
        if (!allBins[index].used)
        {
            currentBinIndex = index;
            return allBins[index].db;
        }
        else
        {
            return getRandomDustbin();
        }



    }


    void trueAllBins()
    {
        for (int i = 0; i < allBins.Length; i++)
        {
            allBins[i].db.gameObject.SetActive(true);
            allBins[i].used = false;
        }
    }


    public void targetNext()
    {
        Transform tempPickUp = getRandomDustbin();

        tempPickUp.gameObject.SetActive(true);

        checkPoint1.transform.position = tempPickUp.position;
        // checkPoint1 sits 5 units to the bin's right and 1.2 forward, in the bin's own axes. It
        // is moved rather than replaced, so anything already aimed at it follows it.
        checkPoint1.transform.position += tempPickUp.right * 5.0f;
        checkPoint1.transform.position += tempPickUp.forward * 1.2f;

    }

    public void lookThat(Transform trans)
    {

        Arrow.transform.GetChild(0).GetComponent<lookAtTargetZ>().target = trans;

    }


    public void inTrigger()
    {

        // Makes the car's rigidbody kinematic so it stays put while the coroutine plays; both
        // coroutines turn it back on at their end.
        controller_kit_rcc.instance.carActive(false);

        if (state == 1)
            StartCoroutine(nextPickup());
        else
            StartCoroutine(nextDrop());
    }


    IEnumerator nextPickup()
    {
        score++;
        // On every 30th pickup (score 30, 60, ...) all bins are shown again and their used flags
        // cleared, right before the current bin is marked used and hidden.
        if (score % 30 == 0)
        {
            trueAllBins();
        }

        allBins[currentBinIndex].used = true;
        allBins[currentBinIndex].db.gameObject.SetActive(false);

        checkPoint1.gameObject.SetActive(false);

        Arrow.SetActive(false);

        animTruck.SetActive(true);

        // The car stays frozen and the arrow hidden for the 4 s the truck object is shown.
        yield return new WaitForSeconds(4.0f);

        animTruck.SetActive(false);

        Arrow.SetActive(true);

        if (mode == 1)
        {
            targetNext();
            checkPoint1.gameObject.SetActive(true);

            // Pays 20 to 49, since Random.Range with ints excludes the upper bound.
            addCash(50);
        }
        else
        {
            // Now waits for a drop at checkPoint2, so the next inTrigger runs nextDrop.
            state = 2;

            checkPoint2.gameObject.SetActive(true);
            lookThat(checkPoint2);
        }


        controller_kit_rcc.instance.carActive(true);
    }

    IEnumerator nextDrop()
    {
        checkPoint2.gameObject.SetActive(false);
        Arrow.SetActive(false);

        yield return new WaitForSeconds(2.5f);

        targetNext();

        Arrow.SetActive(true);

        checkPoint1.gameObject.SetActive(true);

        lookThat(checkPoint1);

        // Back to pickups, with the bin chosen by targetNext above as the next target.
        state = 1;


        controller_kit_rcc.instance.carActive(true);

        addCash(100);
        extraTimeFunc();
    }


    public void addCash(int maxValue)
    {

        // The score label is only refreshed when cash is paid, so in mode 2 it changes on drops,
        // not pickups.
        scoreText.text = score.ToString();

        // A drop's maxValue of 100 pays 20 to 99, and the cash label is then reread from the
        // stored total.
        playerPrefz.addCash(Random.Range(20, maxValue));
        cashText.text = playerPrefz.getCash().ToString() + "$";
    }

    void extraTimeFunc()
    {
        // Gives 9 to 13 seconds, as the int upper bound is excluded.
        int extraTimeToAdd = Random.Range(9, 14);

        timeController.instance.addTime(extraTimeToAdd);

        ExtraTimeText.SetActive(true);

        // Hides the message after 2.5 s through extraTimeFalse, which is called by name.
        Invoke("extraTimeFalse", 2.5f);
    }


    void extraTimeFalse()
    {
        ExtraTimeText.SetActive(false);
    }
    
	void Update () {
	
	}
}
