/*
 * Moves the tank sideways within ±offset_pos from on-screen buttons, fires missiles, and tracks
 * health on a fill bar. Damage goes through u_hurt_me, which reports death to tankt_main_cont;
 * recoverHealth and reAlive restore the tank after a revive.
 */
using UnityEngine;
using CnControls;
using UnityEngine.UI;

public class tankt_controller : MonoBehaviour {

    public string moveHx;

    public Image bar;
    bool hurtCooldown;
    [HideInInspector]public bool isDead;
    public float offset_pos = 1f;
    public float offset = 1f;
    public float health = 10f;
    float totalHealth = 100;
    public float rate = 1f;

    public Transform spawnPoint;
    public GameObject missile;

    void Start ()
     {
         // totalHealth takes the inspector value of health, so the bar shows health as a fraction
         // of the starting value.
         totalHealth = health;
     }
   
    /// <summary>
    /// After a hit the tank ignores damage for 1 s, while hurtCooldown is set. A dead tank takes no
    /// damage.
    /// </summary>
    public void u_hurt_me(float damage)
    {
         
         if(!hurtCooldown && !isDead)
         {
         hurtCooldown = true;
         // Example: health 10, rate 1 and damage 3 leave 7 health and a bar fill of 0.7.
         health = health - (rate * damage);
         
         // Health at or below 0.1 counts as dead and is clamped to 0.
         if(health <=0.1f)
         {
             health = 0;
            isDead = true;
             tankt_main_cont.instance.explosion_();
         }
         if(bar)
         bar.fillAmount = health/totalHealth;
         Invoke("unhurt",1f); 
         }

         
    }

    public void reAlive()
    {
        hurtCooldown = false;
        isDead = false;
    }

    void destruction_()
    {

    }

    public void recoverHealth()
    {
        health = totalHealth;
           if(bar)
         bar.fillAmount = health/totalHealth;
         
    }
    void unhurt()
    {
        hurtCooldown = false;
    }
    void FixedUpdate () 
    {

     if(CnInputManager.GetButton("right"))
     {
         // The bound is checked before the step, so x can pass offset_pos by one frame's movement.
         if (transform.localPosition.x < offset_pos)
         {
             transform.localPosition += Vector3.right *offset* Time.deltaTime;
         }
     }
     if(CnInputManager.GetButton("left"))
     {
         if (transform.localPosition.x > -offset_pos)
         {
             transform.localPosition += Vector3.left * offset* Time.deltaTime;
         }
     }

     if(Input.GetKeyDown(KeyCode.U))
     {
         fireMissle();
     }
    }

    public void fireMissle()
    {
        soundManager.playMissileFireSound();
         GameObject kMiss = Instantiate(missile, spawnPoint.transform.position, spawnPoint.transform.rotation);
         // The force uses the prefab's forward direction, not the spawn point's, with 800 units in
         // the default force mode.
         kMiss.GetComponent<Rigidbody>().AddForce(missile.transform.forward * 800);
    }

}
