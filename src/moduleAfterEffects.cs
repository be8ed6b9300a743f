/*
 * Shows feedback for finished tasks. It moves one of the taskParticles effects to a world
 * position, plays it, and asks soundManager for a task-complete sound. It also shows a dialogue
 * bar. showDial starts a coroutine that waits for gameplay to begin, fills and activates the bar,
 * and schedules HideBar after the given delay, which advances dIndex. hideFB only toggles the bar
 * once showDial has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class moduleAfterEffects : MonoBehaviour
{
    public static moduleAfterEffects instance;
    public soundManager SM;
    public GameObject[] taskParticles;
    GameObject tempP = null;
    public GameObject bar;
    public Text barUI;
    bool dialShown = false;
    int dIndex = 0;
    public Transform parentSimpleDialouges;
     void Awake()
    {
        instance = this;
        
    }
    // Start is called before the first frame update
    public void Start()
    {
        if (playerPrefz.getCurrentLevel(1) == 7)
        {
        }

        if (playerPrefz.getCurrentLevel(1) == 8)
        {
        }
    }


    public void playTaskComplete(Vector3 worldPos)
    {
        // Slot 0 holds the large effect and slot 1 the small one, used by playTaskCompleteSmall.
        tempP = taskParticles[0];
        tempP.transform.position = worldPos;
        tempP.GetComponent<ParticleSystem>().Play();
        SM.playTaskCompSound();
    }

   public void playTaskCompleteSmall(Vector3 worldPos)
    {
        tempP = taskParticles[1];
        tempP.transform.position = worldPos;
        tempP.GetComponent<ParticleSystem>().Play();
        SM.playTaskCompSound();
    }

    public void playTaskCompleteByIndex(Vector3 worldPos, int indexT)
    {

        // indexT must be within the bounds of taskParticles.
        tempP = taskParticles[indexT];
        tempP.transform.position = worldPos;
        tempP.GetComponent<ParticleSystem>().Play();
        SM.playTaskCompSound();
    }

    public int getIndex(GameObject[] arr){

        // The integer overload's upper bound is exclusive, so a length of 3 gives 0, 1 or 2.
        return Random.Range(0, arr.Length);
    } 

     
    public void showDial(int delaySec)
    {
        dialShown = true;
        extra();
        StartCoroutine(showDial2(delaySec));
    }
    IEnumerator showDial2(int delaySec)
    {
        yield return new WaitForSeconds(0.01f);
        // The bar is held back until statics_.GAMEPLAY_STARTED becomes true, however long that
        // takes.
        yield return new WaitUntil(() => statics_.GAMEPLAY_STARTED);
        barUI.text = getDialouge();
        bar.SetActive(true);
        // The delay counts from when the bar appears, not from the showDial call.
        Invoke("HideBar", delaySec);
    }

    void extra()
    {
        if (playerPrefz.getCurrentLevel(1) == 7 && dIndex == 2)
        {
        }
        
        if (playerPrefz.getCurrentLevel(1) == 7 && dIndex == 4)
        {
        }
    }
    string getDialouge()
    {
        string Str = string.Empty;
        // Level numbers start at 1, while child indices start at 0, so level 1 reads child 0.
        // There must be a child for each level.
        int levelIndex = playerPrefz.getCurrentLevel(1) - 1;
        if (parentSimpleDialouges.GetChild(levelIndex))
        {
        }
        
        return Str;
    }
    void HideBar()
    {
        dIndex++;
    }
    public void hideFB(bool v)
    {
        if (dialShown)
        {
            bar.SetActive(v);
        }
    }
}
