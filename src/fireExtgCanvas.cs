/*
 * Runs the two-tank fire extinguisher screen. Each frame the fire bar rises, unless a tank is
 * spraying, which drives it down. Reaching the top fails the level and reaching the bottom passes
 * it. Tank 0 or 1 runs empty after limit_gallon seconds of held spraying and must be refilled by
 * repeated taps to 100 percent. Update polls both tanks through checkPress, which switches the
 * spray effects and sound through sprayOn and sprayOff. PlayerPrefs keys record that the hand
 * hints were used, and once set they hide the hints.
 */
using UnityEngine;
using UnityEngine.UI;

public class fireExtgCanvas : MonoBehaviour
{
    public GameObject[] sprayButtons;
    public GameObject[] refillButtons;

    [Header("TOP BAR:")]
    public GameObject totalBar;
    public Image fireBar;
    private float fBar_currentRate;
    public float fBar_startValue = 0.5f;
    public float fBar_reduceRate = 5;
    public float fBar_IncRate = 5;
    /// <summary>
    /// True while at least one tank sprays; fireProgress then lowers the bar by fBar_IncRate
    /// instead of raising it by fBar_reduceRate.
    /// </summary>
    private bool fBar_IncBool;
    private bool fBar_done;

    [Header("EXTERNALS:")]
    public GameObject[] sprayGParts;
    


    public AudioSource soundSpl;
    public float constRate;

    /// <summary>
    /// Per-tank flags; index 0 and 1 match the two entries of sprayButtons, refillButtons and
    /// sprayGParts.
    /// </summary>
    private bool[] spraying = new bool[2];

    private bool[] emptiedTank = new bool[2];
    private bool[] sprayPressed = new bool[2];
    public float limit_gallon = 5;
    /// <summary>
    /// Seconds each tank has sprayed since its last refill, compared against limit_gallon.
    /// </summary>
    private float[] currentDurSpray = new float[2];
    private int[] percentageRefill = new int[2];

    public Sprite sprEmpty;


    //INDICATIONS
    string handInd= "handIndi";
    string handIndRefill= "handIndiRefill";

    void Start()
    {

        fireBar.fillAmount = fBar_startValue;
        sprayButtons[0].transform.GetChild(0).GetComponent<Text>().enabled = false;
        refillButtons[0].transform.GetComponent<Image>().overrideSprite = sprEmpty;
        
        sprayButtons[1].transform.GetChild(0).GetComponent<Text>().enabled = false;
        refillButtons[1].transform.GetComponent<Image>().overrideSprite = sprEmpty;
        


        // The selected item sets the tank time and adds to how fast spraying lowers the bar. For
        // example, item 2 gives 11 + 4 = 15 seconds per tank and adds 0.8 to fBar_IncRate.
        if (playerPrefz.getCurrentITEM() == 0)
        {
            limit_gallon = 6f;
        }
        if (playerPrefz.getCurrentITEM() == 1)
        {
            limit_gallon = 9f;
            fBar_IncRate += 0.4f;
        }
        if (playerPrefz.getCurrentITEM() == 2)
        {
            limit_gallon = 11f;
            fBar_IncRate += 0.8f;
        }
        if (playerPrefz.getCurrentITEM() == 3)
        {
            limit_gallon = 12.5f;
            fBar_IncRate += 1.2f;
        }
        // Added for every item; an item other than 0 to 3 keeps the inspector value plus 4.
        limit_gallon += 4;

        print(fBar_IncRate);

     refreshIndications1();
    }

    void fireProgress()
    {
        // Once the level is failed or passed the bar stops.
        if (fBar_done)
            return;
        if (fBar_IncBool)
        {
            // The step is taken per frame; with fBar_IncRate 5.4 and constRate 0.001 the bar drops
            // 0.0054 each frame.
            fireBar.fillAmount -= fBar_IncRate * constRate;
        }
        else
        {
            fireBar.fillAmount += fBar_reduceRate * constRate;
        }

        // Failure is checked before success; either one ends the bar.
        if (fireBar.fillAmount > 0.98f)
        {
            fBar_done = true;
            gameController.instance.LevelFailed();
        }
        if (fireBar.fillAmount <= 0.01f)
        {
            fBar_done = true;
            totalBar.SetActive(false);
            gameController.instance.LevelPassed();
        }
    }

    /// <summary>
    /// Pointer-down handler for tank i; spraying itself starts in checkPress on the next Update.
    /// </summary>
    public void sprayFuncDown(int i)
    {
        if (!emptiedTank[i])
        {
            sprayPressed[i] = true;
        }
        else
        {
            Handheld.Vibrate();
            soundManager.playErrorSound();
            sprayOff(i);
        }
    }
    public void sprayFuncUp(int i)
    {
        sprayPressed[i] = false;
        print("up");
    }
    public void refillFunc(int i)
    {
        // Each tap on an emptied tank adds 2, so 50 taps reach 100 and the 51st restores the tank,
        // clears the counter and swaps the button sprites back.
        if (percentageRefill[i] >= 100)
        {
            sprayButtons[i].transform.GetChild(0).GetComponent<Text>().enabled = false;
            percentageRefill[i] = 0;
            sprayButtons[i].GetComponent<Image>().overrideSprite = null;
            refillButtons[i].GetComponent<Image>().overrideSprite = sprEmpty;
            emptiedTank[i] = false;
            currentDurSpray[i] = 0;
        }
        else if (emptiedTank[i])
        {

 // Marks the refill hint as seen so refreshIndications2 hides it.
 PlayerPrefs.SetInt(handIndRefill, 10);
        refreshIndications2(i);


            percentageRefill[i] += 2;
            sprayButtons[i].transform.GetChild(0).GetComponent<Text>().text = percentageRefill[i] + "%";
        }
        else
        {
            // Tapping refill on a tank that still holds water is treated as an error.
            Handheld.Vibrate();
            soundManager.playErrorSound();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.U))
        {
            refillFunc(0);
        }
        if (Input.GetKey(KeyCode.I))
        {
            refillFunc(1);
        }

        // The bar moves before presses are read, so a new press changes its direction from the
        // next frame.
        fireProgress();
        checkPress(0);
        checkPress(1);
    }

    void checkPress(int i)
    {
        if (sprayPressed[i] && !emptiedTank[i])
        {
            sprayOn(i);
            currentDurSpray[i] += Time.deltaTime;
            // At the limit the tank locks: the spray button shows empty with the refill
            // percentage, and on later frames this method falls to sprayOff.
            if (currentDurSpray[i] >= limit_gallon)
            {
                emptiedTank[i] = true;
                sprayButtons[i].GetComponent<Image>().overrideSprite = sprEmpty;
                refillButtons[i].transform.GetComponent<Image>().overrideSprite = null;
                sprayButtons[i].transform.GetChild(0).GetComponent<Text>().enabled = true;
                sprayButtons[i].transform.GetChild(0).GetComponent<Text>().text = percentageRefill[i] + "%";






        refreshIndications2(i);



            }
        }
        else
        {
            sprayOff(i);
        }
    }

    public void sprayOn(int i)
    {
        // The guard makes the effects, sound and hint update run once per press rather than every
        // frame.
        if (!spraying[i])
        {
            spraying[i] = true;
            sprayGParts[i].SetActive(true);
            fBar_IncBool = true;
            soundSpl.Play();
            // Records the spray hint as seen; refreshIndications1 then hides both spray hints.
            PlayerPrefs.SetInt(handInd, 10);

            refreshIndications1();
        }
    }
    public void sprayOff(int i)
    {
        if (spraying[i])
        {
            spraying[i] = false;
            sprayGParts[i].SetActive(false);
            // The bar and the sound go on while the other tank still sprays.
            fBar_IncBool = spraying[0] || spraying[1];
            if (!fBar_IncBool)
                soundSpl.Stop();
        }
    }

    public void ButtonOkConfirm()
    {
        timeController.instance.startTimerLevel(400);
    }



 
    /// <summary>
    /// Child 1 of each spray button is its hint, shown only until the handInd key exists.
    /// </summary>
    public void refreshIndications1()
    {

        if (!PlayerPrefs.HasKey(handInd))
        {
         sprayButtons[0].transform.GetChild(1).gameObject.SetActive(true);
         sprayButtons[1].transform.GetChild(1).gameObject.SetActive(true);
        }

        else
        {
          sprayButtons[0].transform.GetChild(1).gameObject.SetActive(false);
          sprayButtons[1].transform.GetChild(1).gameObject.SetActive(false);
        }
    

    }
    
    /// <summary>
    /// Same rule for refill button i, keyed on handIndRefill.
    /// </summary>
    public void refreshIndications2(int i)
    {

        if (!PlayerPrefs.HasKey(handIndRefill))
        {
         refillButtons[i].transform.GetChild(1).gameObject.SetActive(true);
        

        }

        else
        {
            refillButtons[i].transform.GetChild(1).gameObject.SetActive(false);
        
        }
    

    }
}
