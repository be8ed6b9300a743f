/*
 * Picks the level child that matches the saved level number, keeps its levelTransFlyTaxi, and
 * either plays an opening cutscene or marks the objective as playable. It owns the character pool
 * under players_ and the vehicle pool under vehicles_, the shared trigger objects, the camera list
 * and the patient counter. The level script drives all of these through the public methods.
 * Switching to a character or a vehicle also swaps the UI control set, the active camera and the
 * vehicle camera.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class taxi_game_flow : MonoBehaviour {

	public static taxi_game_flow instance;

    public GameObject human_camera;


    [HideInInspector]
    public bool objective_play = false;

    public GameObject current_character,
                    current_car,
                    checkPoint;

    levelTransFlyTaxi currentLevScr;

    public GameObject triggerPlayer;
    public GameObject triggerVehicle;


    public GameObject[] cams_;

    [Header("etc additional things:")]
    public UnityEngine.UI.Text patientCountText;
    public Camera camm;



    public Transform players_, vehicles_;




    void Awake()
    {
        instance = this;

        // The level number is 1-based, so level 3 selects child 2. Without the component, Awake
        // returns early and objective_play stays false.
        currentLevScr = transform.GetChild(playerPrefz.getCurrentLevel(1) - 1).GetComponent<levelTransFlyTaxi>();
        if (!currentLevScr)
        {
            print("level not found !");
            return;
        }


        //play cutscene
        if (currentLevScr.cutsceneInStart)
            StartCoroutine(cutscenePlayBeforeObj());
        else
            objective_play = true;
        
        // Only the selected level child stays active.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (i == playerPrefz.getCurrentLevel(1) - 1)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }


    void camss_check()
    {
        int level = playerPrefz.getCurrentLevel(1);

        // Levels 1 to 5 each set their own rendering path; other levels leave the camera
        // unchanged.
        if (level == 1) { camm.renderingPath = RenderingPath.DeferredShading; }
        if (level == 2) { camm.renderingPath = RenderingPath.DeferredLighting; }
        if (level == 3) { camm.renderingPath = RenderingPath.Forward; }
        if (level == 4) { camm.renderingPath = RenderingPath.UsePlayerSettings; }
        if (level == 5) { camm.renderingPath = RenderingPath.VertexLit; }
    }
	void Start () {

	}


    // Update is called once per frame
    void Update()
    {

    }



    public void triggered(GameObject oth)
    {
        currentLevScr.triggered(oth);
    }




    /// <summary>
    /// The matching player gets its controller, the follow camera and camera 0. The other players
    /// are stopped but stay active. With -1 every player is stopped.
    /// </summary>
    public void activeThisPlayer(int num)
    {
        for(int i=0; i<players_.childCount; i++)
        {
            if (num == i)
            {
                gameUIController.instance.controls_UI_active(1, false);
                gameUIController.instance.controls_UI_active(0, true);

                players_.GetChild(i).gameObject.SetActive(true);

                players_.GetChild(i).GetComponent<Character_Controller>().enabled = true;

                human_camera.GetComponent<SmoothFollow>().target = players_.GetChild(i);

                activeThisCamera(0);

                controller_kit_rcc.instance.EnableDisable_camera(false);
            }
            else
            {
                players_.GetChild(i).GetComponent<Character_Controller>().stopPlayer();
            }
        }
    }


    public void disableAllPlayers()
    {
        for (int i = 0; i < players_.childCount; i++)
        {
            players_.GetChild(i).GetComponent<Character_Controller>().stopPlayer();
            players_.GetChild(i).gameObject.SetActive(false);
        }
    }
    public void disablePlayer(int index)
    {
        players_.GetChild(index).GetComponent<Character_Controller>().stopPlayer();
        players_.GetChild(index).gameObject.SetActive(false);
    }
    public void disableVehicle(int index)
    {
        controller_kit_rcc.instance.disableCar(vehicles_.GetChild(index).gameObject);
    }


    /// <summary>
    /// Same as activeThisVehicle, except that the other vehicles and the UI control sets are left
    /// untouched.
    /// </summary>
    public void activeThisVehicle_FIRST_TIME(int num)
    {
        for (int i = 0; i < vehicles_.childCount; i++)
        {
            if (num == i)
            {
                controller_kit_rcc.instance.EnableDisable_camera(true);
                activeThisCamera(1);

                vehicles_.GetChild(i).gameObject.SetActive(true);
                controller_kit_rcc.instance.changeVehicle(vehicles_.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// The vehicles that don't match are disabled, so -1 disables them all.
    /// </summary>
    public void activeThisVehicle(int num)
    {
        for(int i=0; i< vehicles_.childCount; i++)
        {
            if(num == i)
            {
                gameUIController.instance.controls_UI_active(0, false);
                gameUIController.instance.controls_UI_active(1, true);

                controller_kit_rcc.instance.EnableDisable_camera(true);
                activeThisCamera(1);

                vehicles_.GetChild(i).gameObject.SetActive(true);
                controller_kit_rcc.instance.changeVehicle(vehicles_.GetChild(i).gameObject);
            }
            else
            {
                controller_kit_rcc.instance.disableCar(vehicles_.GetChild(i).gameObject);
            }
        }
    }



    public void activeThisCamera(int num)
    {
        // Exactly one camera ends up active; a num outside the list turns them all off.
        for(int i=0; i<cams_.Length; i++)
        {
            if(num == i)
            {
                cams_[i].SetActive(true);
            }
            else
            {
                cams_[i].SetActive(false);
            }
        }
    }



    public void setPlayerPos(int i, Transform pos)
    {
        if (i >= 0 && i < players_.childCount)
        {
            // Characters are placed one unit above the point, and only its yaw is kept.
            players_.GetChild(i).position = pos.position + Vector3.up;
            players_.GetChild(i).eulerAngles = new Vector3(0, pos.eulerAngles.y, 0);
        }
    }
    public void setVehiclePos(int i, Transform pos, bool active)
    {
        if (i >= 0 && i < vehicles_.childCount)
        {
            // Vehicles are placed two units up, and their active state is set as well.
            vehicles_.GetChild(i).position = pos.position + Vector3.up * 2;
            vehicles_.GetChild(i).eulerAngles = new Vector3(0, pos.eulerAngles.y, 0);
            vehicles_.GetChild(i).gameObject.SetActive(active);
        }
    }


    public Transform getVehicle(int i)
    {
        // i must be a valid child index.
        return vehicles_.GetChild(i);
    }


    IEnumerator cutscenePlayBeforeObj()
    {
        yield return new WaitUntil(() => cutsceneController.instance);

        // Without an available cutscene, objective_play is never set here.
        if (cutsceneController.instance.cutsceneAvailable())
        {
            cutsceneController.instance.playCutscene(() => {
                objective_play = true;
            });
        }
    }

    int patientTotal;
    /// <summary>
    /// The two-argument form stores the total and the one-argument form reuses it: setPC(0,3) shows
    /// "0/3", then setPC(1) shows "1/3".
    /// </summary>
    public void setPC(int a, int b)
    {
        patientTotal = b;
        patientCountText.text = a + "/" + patientTotal;
    }
    public void setPC(int a)
    {
        patientCountText.text = a + "/" + patientTotal;
    }
}
