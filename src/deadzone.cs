/*
 * Recycles objects that leave the play area. Traffic-layer colliders and objects tagged item are
 * pushed ahead through tankt_traffic.re_use_vehicleB, using a distance multiplier chosen by item
 * type. Debris tagged decayA is switched off and frozen.
 */
using UnityEngine;
using DG.Tweening;

public class deadzone : MonoBehaviour
{
    public int traffic_layer;
    void Start()
    {

    }


    void Update()
    {

    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == traffic_layer)
        {
            item_t it = other.transform.GetComponent<item_t>();
            if (it)
            {
                if (it.item_type_number == 1)
                {
                    tankt_traffic.instance.re_use_vehicleB(other.transform, 2.3f);
                }
                if (it.item_type_number == 2)
                {
                    tankt_traffic.instance.re_use_vehicleB(other.transform, 2.6f);
                }
            }
            else
            {
                // A traffic collider with no item_t is treated as sitting on a child of the
                // vehicle, so its parent is moved, with the largest multiplier.
                tankt_traffic.instance.re_use_vehicleB(other.transform.parent, 6.7f);
            }
        }
        // These tag checks run regardless of the layer check above. An object that matches both is
        // moved by each.
        if (other.tag == "item")
        {
            tankt_traffic.instance.re_use_vehicleB(other.transform, 4f);
        }
        if (other.tag == "decayA")
        {
            other.gameObject.SetActive(false);
            other.GetComponent<Rigidbody>().isKinematic = true;
        }
    }
}
