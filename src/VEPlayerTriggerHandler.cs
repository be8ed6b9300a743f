/*
 * Each frame, a sphere cast forward from this object against layerD looks for a door. On a hit,
 * the door's transform becomes currentDoorZ, and FunctionDoorZ records its local angles and starts
 * an opening swing. The swing only starts when opendoorCALL is set, so a door cannot be
 * re-triggered mid-swing. HandleDoorRotation then moves the door a fixed step per frame toward
 * openAngle and re-arms opendoorCALL when done. A separate closing path, driven by the closing
 * flag, eases closingDoor back toward closedAngle for three seconds.
 */
using UnityEngine;

public class VEPlayerTriggerHandler : MonoBehaviour
{
    public delegate void PlayerReachedDestn();
    public static event PlayerReachedDestn onPlayerRached;
    public Vector3 startAngle;
    public Vector3 openAngle;

    Transform doorParent;
    public float OpenAngleAmount = 88;
    float SmoothRotation = 1;
    Transform doorOBJ;
    public bool doorState;
    bool opening;
    public static VEPlayerTriggerHandler instance;
    bool cont1;
    bool directionBool = true;
    public LayerMask layerD;
    public RaycastHit hitD;
    public Transform currentDoorZ;
    public bool opendoorCALL = true;
    private float currentY, rayRadius = 0.6f;
    Vector3 storeR;
    string sTag = "doorZ";
    Transform closingDoor;
    Vector3 closedAngle;
   float doorLerp;
    bool closing;
    float timeClose;

     void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (doorOBJ != null && opening)
        {
            HandleDoorRotation();
        }
        if (closing)
        {
            HandleDoorRotation_close();
        }

         
        Debug.DrawLine(transform.position, transform.position + transform.forward * rayRadius, Color.green);

        // Radius 0.6 (rayRadius) and cast distance 0.5. Colliders on layers outside layerD are
        // ignored.
        if (Physics.SphereCast(transform.position, rayRadius,
            transform.forward, out hitD, 0.5f, layerD.value)) {
            currentDoorZ = hitD.collider.transform;
            // This runs every frame while the cast keeps hitting. After one swing ends, a door
            // still in front starts a new swing from its current angles.
            FunctionDoorZ();
        }
        else
        {
            currentDoorZ = null;
        }
       
    }

    void OnGui()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        
    }
    void FunctionDoorZ()
    {
        if (currentDoorZ && opendoorCALL)
        {
            // The lerp restarts at zero, so the swing always begins exactly at storeR.
            doorLerp = 0f;
            print("DoorSwitch");
            opening = true;
            opendoorCALL = false;
            doorOBJ = currentDoorZ;
            // The door's angles at trigger time are the start point of every interpolation in
            // HandleDoorRotation.
            storeR = doorOBJ.localEulerAngles;
            float tempx = doorOBJ.localEulerAngles.x;
            float tempz = doorOBJ.localEulerAngles.z; 
            currentY = doorOBJ.localEulerAngles.y;
            directionBool = false;
           
            // This copy drops the door's y angle and keeps x and z. It is used only when
            // directionBool is true, and FunctionDoorZ clears that flag.
            startAngle = new Vector3(tempx, 0, tempz);
            openAngle = new Vector3(tempx, 80, tempz);
        }
    }
    void recover_1(Transform dr)
    {
        closingDoor = dr;
        closedAngle = storeR;
        Invoke("recover_2", 5.5f);
    }
    void recover_2()
    {
        if (closingDoor)
        {
            closing = true;
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag(sTag))
        {
        }

    }
    void HandleDoorRotation()
    {
        // The check comes before the increment. Steps of 0.013 reach 0.988 after 76 frames, so the
        // door stops at about 98.8% of the way to openAngle and is not snapped to it.
        if (doorLerp >= 0.98f)
        {
            doorLerp = 0f;
            opening = false;
            opendoorCALL = true;
            return;
        }

        doorLerp += 0.013f;
        if (directionBool)
        {
            doorOBJ.localRotation = Quaternion.Euler(Vector3.Lerp(storeR, startAngle, doorLerp));
        }
        else
        {
            doorOBJ.localRotation = Quaternion.Euler(Vector3.Lerp(storeR, openAngle, doorLerp));
        }
        
    }
    void HandleDoorRotation_close()
    {
        timeClose += Time.deltaTime;
        if (timeClose < 3)
        {
            // The fraction is deltaTime times SmoothRotation, taken from the door's current angles
            // each frame, so the door eases in ever-smaller steps rather than reaching closedAngle
            // at a fixed time.
            closingDoor.localRotation = Quaternion.Euler(Vector3.Slerp(closingDoor.localEulerAngles, closedAngle, Time.deltaTime * SmoothRotation));
        }
        else
        {
            // After three seconds the door is released wherever it is.
            closing = false;
            timeClose = 0;
            closingDoor = null;
            
        }
    }
}
