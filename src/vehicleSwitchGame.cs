/*
 * Runs a two-vehicle level. The first vehicle starts at the level's start point and drives to
 * checkCyl1. stoppedAtLocation plays a cutscene, pauses the timer and fuel, and then hides that
 * vehicle. next_2 resumes play in the second vehicle at the same point and places checkCyl2, where
 * stoppedAtLocation2 passes the level. Each Transforms container holds one child per level, read
 * at level minus one.
 */
using DG.Tweening;
using UnityEngine;

public class vehicleSwitchGame : MonoBehaviour {

    public static vehicleSwitchGame instance;
    public GameObject[] vehicles_;
    public GameObject cutscene_go;
    public Transform TransformsLevelStart;
    public Transform TransformsA;
    public Transform TransformsB;
    public Transform TransformsLevelThings;
    
    public Transform checkCyl1;
    public Transform checkCyl2;

    int level;
    void Awake () {
        instance = this;
    }
    void Start () {
        level = playerPrefz.getCurrentLevel(1);
        vehicles_[0].transform.position = TransformsLevelStart.GetChild(level - 1).position;
        vehicles_[0].transform.rotation = TransformsLevelStart.GetChild(level - 1).rotation;

        levelThings();
        next_1();
	}

    void levelThings()
    {
        // Only the child for the current level stays active.
        for (int i = 0; i < TransformsLevelThings.childCount; i++)
        {
            if(i == level - 1)
            {
                TransformsLevelThings.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                TransformsLevelThings.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    void next_1()
    {
        checkCyl1.transform.position = TransformsA.GetChild(level-1).position;
    }

    public void stoppedAtLocation()
    {
        checkCyl1.gameObject.SetActive(false);
        gameUIController.instance.hideControls();

        timeController.instance.start = false;

        if(cutscene_go)
        cutscene_go.SetActive(true);

        // The delay lets the cutscene start before the camera and the first vehicle are turned
        // off. Fuel is refilled there but stays paused until next_2.
        Invoke("afterFewSeconds",1.111f);

        fuelHandling.instance.pause = true;
    }

    void afterFewSeconds()
    {
        controller_kit_rcc.instance.EnableDisable_camera(false);
        vehicles_[0].SetActive(false);
        fuelHandling.instance.refill();
    }

    public void next_2()
    {
        timeController.instance.start = true;
        fuelHandling.instance.pause = false;
        controller_kit_rcc.instance.EnableDisable_camera(true);
        gameUIController.instance.showControls();

         changeVehicle(1);
         checkCyl2.transform.position = TransformsB.GetChild(level - 1).position;
         cashHandler.instance.addCash(100);
    }

    void changeVehicle(int i)
    {
        vehicles_[0].SetActive(false);
        // The vehicle is lifted 1.3 units and turned 180 degrees from the checkpoint. Its
        // Rigidbody is made non-kinematic a second later, in releaseVehicle.
        vehicles_[1].transform.position = TransformsA.GetChild(level-1).position + Vector3.up * 1.3f;
        vehicles_[1].transform.eulerAngles = TransformsA.GetChild(level-1).eulerAngles - Vector3.up*180;
        
        Invoke("releaseVehicle", 1f);

        controller_kit_rcc.instance.changeVehicle(vehicles_[1]);
    }
    void releaseVehicle()
    {
        vehicles_[1].GetComponent<Rigidbody>().isKinematic = false;
    }

    public void stoppedAtLocation2()
    {
        controller_kit_rcc.instance.stopThisCar(vehicles_[1]);
        cashHandler.instance.addCash(100);
        gameController.instance.LevelPassed(1f);
    }
    void Update () {
        
    }
}
