/*
 * Scrolls the traffic container along vect each frame and recycles vehicles by pushing them ahead
 * along the tank's forward axis. re_use_vehicleB moves a vehicle by totalDistance plus offset_
 * times a caller multiplier. re_use_vehicleA adds offset_ once and then widens it by 0.2.
 */
using UnityEngine;

public class tankt_traffic : MonoBehaviour
{


    public static tankt_traffic instance;

    public Transform mainTank;
    public bool forward_b;
    int forward;
    public float speed;
    public float speed_vehicles;
    public Vector3 vect;
    int index_tr;
    int index_tr_previous;
    int index_tr_next;
    public float totalDistance;

    public float offset_;


    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        if (forward_b)
            forward = 1;
        else
            forward = -1;

    }


    // Update is called once per frame
    void Update()
    {
        transform.Translate(vect * (forward * speed * Time.deltaTime));
    }

    public void destructedVehicle(Transform other)
    {
        destuctions.instance.destructVehicleA(other.transform.position);

        re_use_vehicleA(other);
    }
    public void destructedVehicle2(Transform other)
    {

    }

    public void re_use_vehicleA(Transform other)
    {
        other.position += mainTank.forward * totalDistance;
        other.position += mainTank.forward * offset_;

        // Each A reuse lands 0.2 farther than the last, so consecutive vehicles don't land on the
        // same spot.
        offset_ += 0.2f;

    }

    public void re_use_vehicleB(Transform other, float mul)
    {
        other.position += mainTank.forward * totalDistance;
        // Example: totalDistance 100, offset_ 10 and mul 2.3 move the vehicle 123 units forward.
        other.position += mainTank.forward * offset_ * mul;
    }
}
