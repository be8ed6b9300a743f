/*
 * Gives the game one place to read input from: Awake stores the component in the static instance,
 * and callers pass one of the name fields below to a query method. That method hands the name
 * unchanged to CnInputManager and returns its answer.
 */
using UnityEngine;
using CnControls;
public class InputManager : MonoBehaviour
{

    public static InputManager instance;

    /// <summary>
    /// These strings are the button and axis names the queries are asked with, so editing one
    /// changes what every caller using that field reads.
    /// </summary>
    public string ZoomInput = "Zoom";
    public string ShowInventory = "Inventory";
    public string PauseBt = "Pause";
    public string KeyToExamine = "Examine";
    public string ChangeItemAxis = "ChangeItem";
    public string PickUpItemAxis = "Pickup";
    public string GrabKey = "Grab";
    public string RunAxis = "Run";

    public string TurnAroundX = "Mouse X";
    public string TurnAroundY = "Mouse Y";
    public string MoveHorizontal = "Horizontal";
    public string MoveVertical = "Vertical";
    public string Jump = "Jump";
    public string Crouch = "Crouch";
    public string Reload = "Reload";

    public string switchFlashLight = "zSwitch";
    public string pickUp = "zPick";

    void Awake()
    {
        // If several InputManager objects wake, the last one to run Awake is the one kept.
        instance = this;
    }


    public bool GetButtonDown(string button)
    {


        if (CnInputManager.GetButtonDown(button))
        {
            return true;
        }

        return false;

    }

    public bool GetButton(string button)
    {
        if (CnInputManager.GetButton(button))
        {
            return true;
        }

        return false;
    }

    public bool GetButtonUp(string button)
    {
        if (CnInputManager.GetButtonUp(button))
        {
            return true;
        }
        return false;
    }

    public float GetAxis(string axis)
    {

        return CnInputManager.GetAxis(axis);
    }

    public float GetAxisRaw(string axis)
    {

        return CnInputManager.GetAxisRaw(axis);
    }

    /// <summary>
    /// GetAxisRawX and GetAxisRawY return the same raw value as GetAxisRaw, so the axis read is set
    /// only by the name passed in.
    /// </summary>
    public float GetAxisRawX(string axis)
    {

        return CnInputManager.GetAxisRaw(axis);
    }


    public float GetAxisRawY(string axis)
    {

        return CnInputManager.GetAxisRaw(axis);
    }

}
