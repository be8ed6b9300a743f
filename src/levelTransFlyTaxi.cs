/*
 * Runs one level as an ordered list of tasks, in which the player or a vehicle must reach a
 * trigger before the next task starts. Start waits for taxi_game_flow, sets the patient counter
 * and start positions, then initTask places the shared trigger object and switches the active
 * character or vehicle. taxi_game_flow forwards trigger hits to triggered, which may walk through
 * sub-points first. triggerAccepted then disables the current character, may play a cutscene, and
 * nextFunc advances to the next task or ends the level.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;


public class levelTransFlyTaxi : MonoBehaviour
{

    [Header("General Info:")]
    public bool cutsceneInStart = false;
    public bool autoTriggersSet;


    [Header("START SET:")]
    [SerializeField]
    public strPoses[] startPositions;
    [Header("-------LEVEL FLOW------:")]
    [SerializeField]
    public flowSh[] transitions;

    /// <summary>
    /// Position of the current task in transitions; its parity also drives tryToCloseCutscenes.
    /// </summary>
    int index;
    GameObject trigVehicle;
    GameObject trigPlayer;
    /// <summary>
    /// Count of finished task pairs, shown as the patient count and used as the index of the
    /// cutscene child under child 2.
    /// </summary>
    int pairsDone;

    /// <summary>
    /// How many sub-point children of the current trigger have been visited; triggerAccepted resets
    /// it to zero.
    /// </summary>
    int subPointIndex;
    public bool use_subPoints;


    // Use this for initialization
    IEnumerator Start()
    {     

        // Must run before anything reads transitions, because it rebuilds the array.
        if(autoTriggersSet)
            setAutoTrigs();

        yield return new WaitUntil(() => taxi_game_flow.instance);

        // The total is half the trigger children, rounded down: 7 triggers give 0/3.
        taxi_game_flow.instance.setPC(0, Mathf.FloorToInt(getTotalNoTrigs()/2f));
        positions_set();

        trigPlayer = taxi_game_flow.instance.triggerPlayer;
        trigVehicle = taxi_game_flow.instance.triggerVehicle;
        index = 0;

        initTask();
    }



    /// <summary>
    /// Odd indexes close the cutscene child numbered pairsDone and hide the previous trigger; even
    /// indexes show the count and open that child, so pairsDone rises once per two steps.
    /// </summary>
    void tryToCloseCutscenes()
    {
        // Trace: at index 0 it shows 0/total, shows trigger 0 and opens cutscene child 0. At index
        // 1 it closes child 0, hides trigger 0 and sets pairsDone to 1. At index 2 it shows
        // 1/total, shows trigger 2 and opens child 1.
        if (index % 2 == 1)
        {
            if(transform.GetChild(2).childCount > pairsDone)
                transform.GetChild(2).GetChild(pairsDone).gameObject.SetActive(false);

            etc_triggerActive(index - 1, false);
            pairsDone++;
        }
        else
        {
            taxi_game_flow.instance.setPC(pairsDone);
            etc_triggerActive(index, true);

            if (transform.GetChild(2).childCount > pairsDone)
                transform.GetChild(2).GetChild(pairsDone).gameObject.SetActive(true);
        }
    }


    int getTotalNoTrigs()
    {
        return transform.GetChild(0).childCount;
    }


    void setAutoTrigs()
    {
        // transitions needs at least one entry; its first entry's settings are copied into one
        // entry per child of child 0. flowSh is a struct, so setting trigger_go on one copy leaves
        // the others unchanged.
        flowSh tempFlow = transitions[0];

        transitions = new flowSh[transform.GetChild(0).childCount];
        for(int i=0; i<transitions.Length; i++)
        {
            transitions[i] = tempFlow;
            transitions[i].trigger_go = transform.GetChild(0).transform.GetChild(i).gameObject;
            // All triggers are hidden, then only the first is shown again.
            transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(false);
        }

        if (transform.GetChild(0).childCount > 0)
            transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
    }


    void etc_triggerActive(int i, bool val)
    {
        // A negative or out-of-range index does nothing.
        if (i < 0) return;

        if (transform.GetChild(0).childCount > i)
            transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(val);
    }



    public void positions_set()
    {
        // Each entry goes to the player or vehicle setter according to its state, and those
        // setters ignore indexes outside their pools.
        for (int i = 0; i < startPositions.Length; i++)
        {
            if (startPositions[i].state == gstate.player)
            {
                taxi_game_flow.instance.setPlayerPos(startPositions[i].index, startPositions[i].pos);
            }
            if (startPositions[i].state == gstate.car)
            {
                taxi_game_flow.instance.setVehiclePos(startPositions[i].index, startPositions[i].pos, startPositions[i].activeInStart);
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }



    public void triggered(GameObject oth)
    {
        // Hits during a task of type none are ignored.
        if (transitions[index].tType == taskType.trigger)
        {
            Transform trans = transitions[index].trigger_go.transform;

            // With use_subPoints and a trigger that has 2 children, the first hit moves the
            // trigger to child 0, the second moves it to child 1, and the third accepts the task.
            if(trans.childCount == 0 || !use_subPoints)
            {
                triggerAccepted();
            }
            else if(subPointIndex < trans.childCount)
            {
                setTriggerPositionA(trans.GetChild(subPointIndex));
                subPointIndex++;
            }
            else
            {
                triggerAccepted();
            }
        }
    }



    public void setTriggerPositionA(Transform trans1)
    {
        // The player trigger or the vehicle trigger is moved, matching who must reach it in this
        // task.
        if (transitions[index].plyState == gstate.player)
        {
            trigPlayer.SetActive(true);
            trigPlayer.transform.position = trans1.transform.position;
            trigPlayer.transform.rotation = trans1.transform.rotation;
        }
        if (transitions[index].plyState == gstate.car)
        {
            trigVehicle.SetActive(true);
            trigVehicle.transform.position = trans1.transform.position;
            trigVehicle.transform.rotation = trans1.transform.rotation;
        }
    }



    void triggerAccepted()
    {
        subPointIndex = 0;

        // Both triggers are hidden, so no new hit can arrive before the next task places one.
        trigVehicle.SetActive(false);
        trigPlayer.SetActive(false);

        if (transitions[index].plyState == gstate.player)
        {
            taxi_game_flow.instance.disablePlayer(transitions[index].playerIndex);
        }
        if (transitions[index].plyState == gstate.car)
        {
            taxi_game_flow.instance.disableVehicle(transitions[index].playerIndex);
        }

        // With a cutscene, both control sets are hidden and nextFunc runs only in the cutscene's
        // completion callback.
        if(transitions[index].cutscenePlay && cutsceneController.instance.cutsceneAvailable())
        {
            //disable UI
            gameUIController.instance.controls_UI_active(0, false);
            gameUIController.instance.controls_UI_active(1, false);

            cutsceneController.instance.playCutscene(() => {
                nextFunc();
            });
        }
        else
        {
            nextFunc();
        }
    }
    void nextFunc()
    {
        index++;
        if (index < transitions.Length)
        {
            initTask();
        }
        else
        {
            // Past the last task the level ends instead of starting a new one.
            StartCoroutine(completed());
        }
    }

    void initTask()
    {
        flowSh task = transitions[index];
        if (transitions[index].tType == taskType.trigger)
        {
            bool overridden = false;
            // The player trigger is placed at the chosen car's "doorPS" child instead of
            // trigger_go, and only its position is copied. If the car or that child is missing,
            // trigger_go is used.
            if (task.ogetCarTrigger)
            {
                Transform car = taxi_game_flow.instance.getVehicle(task.oCarTriggerNumber);
                if (car && car.Find("doorPS"))
                {
                    trigPlayer.SetActive(true);
                    trigPlayer.transform.position = car.Find("doorPS").position;
                    overridden = true;
                }
            }

            if (transitions[index].trigger_go && !overridden)
            {
                if (transitions[index].plyState == gstate.player)
                {
                    trigPlayer.SetActive(true);
                    trigPlayer.transform.position = transitions[index].trigger_go.transform.position;
                    trigPlayer.transform.rotation = transitions[index].trigger_go.transform.rotation;
                }
                if (transitions[index].plyState == gstate.car)
                {
                    trigVehicle.SetActive(true);
                    trigVehicle.transform.position = transitions[index].trigger_go.transform.position;
                    trigVehicle.transform.rotation = transitions[index].trigger_go.transform.rotation;
                }
            }
        }


        // Passing -1 matches no pool index, so every vehicle is disabled before the task's player
        // is activated; car tasks do the reverse.
        if (transitions[index].plyState == gstate.player)
        {
            //deactivate different vehicles
            taxi_game_flow.instance.activeThisVehicle(-1);

            //activate different players
            taxi_game_flow.instance.activeThisPlayer(transitions[index].playerIndex);
        }

        if (transitions[index].plyState == gstate.car)
        {
            taxi_game_flow.instance.activeThisPlayer(-1);
            taxi_game_flow.instance.activeThisVehicle(transitions[index].playerIndex);

            if (task.disablePreviousPlayer)
                taxi_game_flow.instance.disableAllPlayers();
        }

        //popup panel show
        popups_menu.instance.panelActive();

        // Runs last, after the popup, because it needs index for the current task.
        tryToCloseCutscenes();
    }


    /// <summary>
    /// One task: plyState selects the player or vehicle pool, playerIndex the child within it, and
    /// the remaining flags add a cutscene, a car-door trigger or player shutdown.
    /// </summary>
    [System.Serializable]
    public struct flowSh
    {
        public gstate plyState;
        public int playerIndex;
        public taskType tType;
        public GameObject trigger_go;


        public bool cutscenePlay;
        public bool disablePreviousPlayer;
        public bool ogetCarTrigger;
        public int oCarTriggerNumber;
    }


    /// <summary>
    /// A start placement: index picks a child in the pool chosen by state; activeInStart applies
    /// only to vehicles.
    /// </summary>
    [System.Serializable]
    public struct strPoses
    {
        public int index;
        public gstate state;
        public Transform pos;
        public bool activeInStart;
    }


    IEnumerator completed()
    {
        // The level is reported as passed after a 0.1 s delay.
        yield return new WaitForSeconds(0.1f);

        gameController.instance.LevelPassed();
    }


    public enum taskType
    {
        trigger,
        none
    }

    public enum gstate
    {
        player,
        car
    }
}
