/*
 * Central handle on the player vehicle and its cameras, reached through the static instance. Awake
 * can switch RCC_Settings to keyboard or mobile control once it exists and, with startFromCar,
 * turns on the cameras and hands the vehicle to rccCam. Start then sets its top speed.
 * changeVehicle moves control from the current car to another, and carActive freezes or frees the
 * vehicle's rigidbody.
 */
using UnityEngine;
using System.Collections;

public class controller_kit_rcc : MonoBehaviour {

    public static controller_kit_rcc instance;

    public bool zCont = false;

    public GameObject rccCam1;
    public RCC_Camera rccCam;
    public GameObject vehicleCamera;

    public GameObject vehicle;

    public bool startFromCar = false;

    void Awake()
    {

        instance = this;

        if (zCont)
        {
            StartCoroutine(setting());
        }

        if (startFromCar)
        {
            EnableDisable_camera(startFromCar);
            changeVehicle(vehicle);
        }
    }

    IEnumerator setting()
    {




        // Waits for RCC_Settings.instance to be non-null before writing to it.
        yield return new WaitUntil(() => RCC_Settings.instance);



        // The Windows editor and player get keyboard control; every other platform gets mobile.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Keyboard;
        }
        else
        {
            print(1);
            RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Mobile;

        }
    }



    public void carActive(bool val)
    {
        // isKinematic is the opposite of val, so carActive(false) freezes the body in place;
        // checkpoints_game does this while its coroutines run.
        vehicle.GetComponent<Rigidbody>().isKinematic = !val;
    }

    public void changeVehicleSpeed(float tor, float speed)
    {
        vehicle.GetComponent<RCC_CarControllerV3>().engineTorque = tor;
        vehicle.GetComponent<RCC_CarControllerV3>().maxspeed = speed;

    }



    void engineBand(RCC_Camera rccc)
    {
        if (rccc.playerCar)
        {
            rccc.playerCar.GetComponent<RCC_CarControllerV3>().KillEngine();
            rccc.playerCar.GetComponent<RCC_CarControllerV3>().canControl = false;
            rccc.playerCar.GetComponent<Rigidbody>().isKinematic = true;
        }
    }


    public void disableCar(GameObject playerCar)
    {
        playerCar.GetComponent<RCC_CarControllerV3>().KillEngine();
        playerCar.GetComponent<RCC_CarControllerV3>().canControl = false;
        playerCar.GetComponent<Rigidbody>().isKinematic = true;

    }




    public void changeVehicle(GameObject g)
    {
        // The old car must be shut down before SetPlayerCar, because afterwards rccCam.playerCar
        // already refers to the new one.
        engineBand(rccCam);
        rccCam.SetPlayerCar(g);
        rccCam.playerCar.GetComponent<RCC_CarControllerV3>().StartEngine();
        rccCam.playerCar.GetComponent<RCC_CarControllerV3>().canControl = true;
        rccCam.playerCar.GetComponent<Rigidbody>().isKinematic = false;

        setVehicleCamera(g);

    }

    void setVehicleCamera(GameObject g)
    {
        vehicleCamera.GetComponent<SmoothFollow>().target = g.transform;

        if (g.GetComponent<RCC_CameraConfig>())
        { }
    }



    public void EnableDisable_camera(bool val)
    {
        rccCam1.SetActive(val);
        vehicleCamera.SetActive(val);
    }


    public void stopThisCar(GameObject go)
    {
        // Very large brake input and torque hold the car still without disabling its controller.
        go.GetComponent<RCC_CarControllerV3>().brakeInput = 100000000;
        go.GetComponent<RCC_CarControllerV3>().brakeTorque = 100000000;

    }

    void Start()
    {
        vehicleSpecs();
    }

    void vehicleSpecs()
    {
        // Top speed grows by 3 per step of getCurrentGun; for example, a value of 2 gives 23 + 6 =
        // 29.
        vehicle.GetComponent<RCC_CarControllerV3>().maxspeed = 23 + playerPrefz.getCurrentGun() * 3;
    }

    void Update1()
    {

    }

    public void startCarLevel(GameObject vehicle)
    {
        changeVehicle(vehicle);
        EnableDisable_camera(true);
    }

    public void endCarLevel()
    {
        // Only the cameras are turned off; the car's engine and control are left as they were.
        EnableDisable_camera(false);
    }

}
