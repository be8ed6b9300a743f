// Stand-in for Realistic Car Controller (RCC): the car controller's settings and engine switch, its camera and settings.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public bool engineRunning;
    public float engineTorque = 2000f;
    public float maxspeed = 220f;
    public float brakeInput;
    public float brakeTorque = 2000f;

    public void StartEngine()
    {
        engineRunning = true;
    }

    public void KillEngine()
    {
        engineRunning = false;
    }
}

public class RCC_Camera : MonoBehaviour
{
    public RCC_CarControllerV3 playerCar;

    public void SetPlayerCar(GameObject player)
    {
        if (!player.GetComponent<RCC_CarControllerV3>())
        {
            Debug.LogError("Your vehicle doesn't have RCC_CarControllerV3 component.");
            return;
        }
        playerCar = player.GetComponent<RCC_CarControllerV3>();
    }
}

// Per-car camera distance and height in RCC; nothing here reads them.
public class RCC_CameraConfig : MonoBehaviour
{
}

// In RCC an asset that is always there, so instance never waits.
public class RCC_Settings
{
    public enum ControllerType { Keyboard, Mobile }

    public static readonly RCC_Settings instance = new RCC_Settings();

    public ControllerType controllerType = ControllerType.Keyboard;

    public static implicit operator bool(RCC_Settings settings)
    {
        return settings != null;
    }
}
