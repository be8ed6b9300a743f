/*
 * Reacts to what the player's vehicle touches. OnTriggerEnter and OnCollisionEnter pick a handler
 * by tag or layer, such as refuel, game over, a citizen hit, an item pickup or traffic. Staying
 * inside a "trigger" collider starts a timer in Update, and after timeLimit seconds that
 * collider's object is passed to taxi_game_flow.
 */
using UnityEngine;

public class playerTriggersCar : MonoBehaviour {

    public SpriteRenderer spr;
    private float timeToGo = 0;
    public float timeLimit = 2.6f;
    private bool staying = false;

    private float stayTime = 0.0f;
    private GameObject stayTrigger;

    public void colorSprite(bool val)
    {
        if (spr)
        {


            if (!val)
            {
                spr.color = Color.white;
            }
            else
            {
                spr.color = Color.green;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        {


            // The tag tests are separate ifs, but a collider has one tag, so at most one of them
            // runs.
            if (other.tag == "trigger")
            { 
                tankt_env_move.instance.flow(other.transform);
            }

            if (other.tag == "trigger2")
            {
                vehicleSwitchGame.instance.stoppedAtLocation2();
            }

            if (other.tag == "fuel")
            {
                // The fuel object is hidden before the refill, and the refill is skipped when no
                // fuelHandling instance exists.
                other.gameObject.SetActive(false);
                if (fuelHandling.instance)
                {
                    fuelHandling.instance.refill();
                }
            }

            if (other.tag == "trap")
            {
                StartCoroutine(gameController.instance.delayGameOver(0.3f, "You wrecked your vehicle!"));
            }

            if (other.gameObject.tag == "citizen")
            {
				print(other.gameObject);
                // SendMessage calls takar on the citizen's components, and citizenWanders guards
                // it so repeated hits count once.
                other.gameObject.SendMessage("takar");
            }

            if (other.gameObject.tag == "coin")
            {

                tankt_main_cont.instance.itemPicked(other.transform);
        }

    }
    }

    public void OnCollisionEnter(Collision other)
    {
        // The tag citizen takes priority over layer 13, which takes priority over the tag item.
        if (other.gameObject.tag == "citizen")
        {
            other.gameObject.SendMessage("takar");
        }
        else if (other.gameObject.layer == 13)
        {
            tankt_main_cont.instance.trafficCollision(other.transform);
        }
        else if (other.gameObject.tag == "item")
        {
            tankt_traffic.instance.re_use_vehicleB(other.transform, 4f);
            tankt_main_cont.instance.itemPicked(other.transform);
        }
        
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "trigger")
        {
            // Set on every physics step spent inside the collider, while Update does the timing.
            staying = true;
            stayTrigger = other.gameObject;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "trigger")
        {
            resetStay();
        }
    }

    void resetStay()
    {
        staying = false;
        stayTime = 0;
        colorSprite(false); // debug

    }

    // Update is called once per frame
    void Update()
    {
        if (staying)
        {
            stayTime += Time.deltaTime;
            if (stayTime > timeLimit)
            {
                // staying is cleared after the call, but OnTriggerStay sets it again while the
                // player is still inside, so the call repeats every timeLimit seconds until
                // OnTriggerExit.
                taxi_game_flow.instance.triggered(stayTrigger);
                staying = false;
                stayTime = 0;
                colorSprite(false);
            }
        }
    }
}
