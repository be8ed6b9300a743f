/*
 * Sets up the enemy bikes for the current level and tracks them. Start reads the level and calls
 * setLevel, which gives each bike a spline path plus speed and health from levelDesignBikes, then
 * turns it on. Update then aims lookScr at the nearest living bike each frame, and healthScript
 * calls enemyDown on each kill until the level is passed.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;
using UnityEngine.UI;
using MEC;

public class controllerBikes : MonoBehaviour
{

    public static controllerBikes instance;

    public Transform[] activeBikes;

    public Transform Player;
    public lookAtTargetZ lookScr;

    public Transform parentWayps;

    public levelDesignBikes lDesigner;

    private int levelNumber;

    private int enemyCount = 0;

    public Text veh;





    void Awake()
    {
        instance = this;
    }

    bool started = false;

    // Use this for initialization
    public void Start()
    {

        levelNumber = playerPrefz.getCurrentLevel(1);

        trans1();



        setLevel();
        started = true;
    }

    /// <summary>
    /// Shortest distance found in this frame's search; a dead bike resets it so the arrow can
    /// switch to another target.
    /// </summary>
    float dist = 10000;


    void setLevel()
    {
        // Levels 1 to 8 use one bike on path levelNumber - 1; for example, level 3 uses the third
        // child of parentWayps.
        if (levelNumber < 9)
        {
            ui_veh(0, 1);

            GameObject temp = transform.GetChild(0).gameObject;
            temp.GetComponent<SWS.splineMove>().pathContainer = parentWayps.GetChild(levelNumber - 1).GetComponent<SWS.PathManager>();
            temp.GetComponent<SWS.splineMove>().speed = lDesigner.current().speed;
            // healthScript copies totalHealth into currentHealth in its Start, so the value is set
            // before SetActive turns the bike on.
            temp.GetComponent<healthScript>().totalHealth = lDesigner.current().health;
            temp.SetActive(true);


        }
        else
        {
            ui_veh(0, 2);

            // From level 9 on, two bikes run on different paths: the first on one of paths 0 to 3
            // and the second on 4 to 7, since the int upper bound is excluded.
            int n1 = Random.Range(0, 4);
            int n2 = Random.Range(4, 8);
            GameObject temp = transform.GetChild(0).gameObject;

            temp.GetComponent<SWS.splineMove>().pathContainer = parentWayps.GetChild(n1).GetComponent<SWS.PathManager>();
            temp.GetComponent<SWS.splineMove>().speed = lDesigner.current().speed;
            temp.GetComponent<healthScript>().totalHealth = lDesigner.current().health;
            temp.SetActive(true);



            GameObject temp2 = transform.GetChild(1).gameObject;


            temp2.GetComponent<SWS.splineMove>().pathContainer = parentWayps.GetChild(n2).GetComponent<SWS.PathManager>();
            temp2.GetComponent<SWS.splineMove>().speed = lDesigner.current().speed;
            temp2.GetComponent<healthScript>().totalHealth = lDesigner.current().health;
            temp2.SetActive(true);


        }
    }


    public void trans1()
    {
    }

    void Update()
    {
        // started is set once Start has set the bikes up.
        if (started)
        {
            dist = 10000;

            for (int i = 0; i < activeBikes.Length; i++)
            {



                float distX = Vector3.Distance(Player.transform.position, activeBikes[i].position);

                // With bike A alive at 30 and bike B dead, the target stays on A. With A dead and
                // B alive at 50, it moves to B.
                if (activeBikes[i].GetComponent<healthScript>().isDead)
                {
                    dist = 10000;

                }
                else if (dist > distX)
                {
                    dist = distX;
                    lookScr.target = activeBikes[i];

                }
            }
        }
    }

    public void enemyDown()
    {
        enemyCount++;



            // <= 8 matches the < 9 split in setLevel. One kill passes those levels, while later
            // levels need enemyCount above 1, with both bikes down.
            if (levelNumber <= 8)
            {
                gameController.instance.LevelPassed(1.5f);
                ui_veh(enemyCount, 1);
            }
            else
            {
                ui_veh(enemyCount, 2);

                if (enemyCount > 1)
                {
                    gameController.instance.LevelPassed(1.5f);
                }
            }
                                    
    }

    public void ui_veh(int i, int j)
    {
        // Shows kills over bikes; for example, ui_veh(1, 2) gives "1/2".
        veh.text = i + "/" + j;
    }
}
