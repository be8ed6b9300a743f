/*
 * Holds per-level goals and counts the coins and diamonds collected. levelData is indexed by level
 * number minus one, so level 1 uses entry 0. In MODE 1, Start starts the level timer if the level
 * is timed and shows the counters as "count/goal"; meeting every goal triggers a delayed level
 * pass. The methods ending in 2 show bare counts with no goal check, for the other mode.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class levelDesignerGeneric : MonoBehaviour {

    public static levelDesignerGeneric instance;


    public int currentCoins;
    public int currentDiamonds;


    [System.Serializable]
    public struct ld_data
    {
        public bool useTime;
        public int time;

        [HideInInspector]public int health;
        [HideInInspector]public float speed;

        public int coins;
        public int diamonds;
    }

    public ld_data[] levelData;
    int levelNo;
    public bool zTestingOpt;
    [Range(1,15)]
    public int zTestingOpt_i;

    public GameObject CoinsUI;
    public GameObject DiamondsUI;
    public GameObject TimeUI;

    public int increaseExtraTime;

     void Awake () {
        if(!instance)
        instance = this;
        else
        Debug.LogError("other go too!");

        // The testing override writes the stored level in Awake, before Start reads it.
        if(zTestingOpt)
        {
            playerPrefz.setCurrentLevel(1, zTestingOpt_i);
        }
    }
    void setGoalUI()
    {
        // The two-argument setters store the goal that the one-argument forms print later.
        setPC(0,getCurrentInfo().coins);
        setDiamond(0, getCurrentInfo().diamonds);

        if(getCurrentInfo().coins > 0)
        CoinsUI.SetActive(true);
        else
        CoinsUI.SetActive(false);

        if(getCurrentInfo().diamonds > 0)
        DiamondsUI.SetActive(true);
        else
        DiamondsUI.SetActive(false);

        if(getCurrentInfo().useTime)
        TimeUI.SetActive(true);
        else
        TimeUI.SetActive(false);
    }
	void Start () {
		
        levelNo = playerPrefz.getCurrentLevel(1);
        print ("levNo:  "+levelNo);

        if(statics_.MODE == 1)
        {
            if(levelData[levelNo - 1].useTime )
            {
                // increaseExtraTime is added to the limit of every timed level.
                timeController.instance.startTimerLevel(levelData[levelNo - 1].time + increaseExtraTime);
            }

            setGoalUI();
        }
        else
        {

        }
        
    }

    /// <summary>
    /// levelNo stays 0 until Start runs, so a call made before Start indexes entry -1.
    /// </summary>
    public ld_data getCurrentInfo(){return levelData[levelNo-1];}

    void Update1 () {
		
	}

    /// <summary>
    /// Counts and shows the count, without checking the goal.
    /// </summary>
    public void increaseCoins2()
    {
        currentCoins ++;
        setPC2(currentCoins);
    }
    public void increaseDiamonds2()
    {
       
        currentDiamonds ++;
        setDiamond2(currentDiamonds);
    }
    public void increaseCoins()
    {
        currentCoins ++;
        setPC(currentCoins);
        // The goal check runs only when the level sets a coin goal. A level with only a diamond
        // goal is therefore decided by diamond pickups.
        if(getCurrentInfo().coins > 0)
        checkGame();
    }
    public void increaseDiamonds()
    {
        currentDiamonds ++;
        setDiamond(currentDiamonds);
        if(getCurrentInfo().diamonds > 0)
        checkGame();
    }

    void checkGame()
    {
        // A pass needs both counts at or above their goals, and a goal of 0 is met at once. For
        // example, goals of 5 coins and 0 diamonds pass on the fifth coin.
        if(currentCoins >= getCurrentInfo().coins)
        {
            if(currentDiamonds >= getCurrentInfo().diamonds && statics_.MODE == 1)
            {
                gameController.instance.LevelPassed_delay(1.1f);
            }
        }
    }

    int coinsGoal;
    int diamondsGoal;
    public void setPC(int a, int b)
    {
        coinsGoal = b;
        CoinsUI.transform.GetChild(0).GetComponent<Text>().text = a+"/"+coinsGoal;
        
    }
     public void setPC(int a)
    {
        CoinsUI.transform.GetChild(0).GetComponent<Text>().text = a+"/"+coinsGoal;
        
    }
     public void setDiamond(int a, int b)
    {
        diamondsGoal = b;
        DiamondsUI.transform.GetChild(0).GetComponent<Text>().text = a+"/"+diamondsGoal;
        
    }
    public void setDiamond(int a)
    {
        DiamondsUI.transform.GetChild(0).GetComponent<Text>().text = a+"/"+diamondsGoal;
        
    }
    public void setPC2(int a)
    {
        // Appending string.Empty turns the int into its plain text, with no goal shown.
        CoinsUI.transform.GetChild(0).GetComponent<Text>().text = a+string.Empty;
    }
    public void setDiamond2(int a)
    {
        DiamondsUI.transform.GetChild(0).GetComponent<Text>().text = a+string.Empty;
    }
}
