/*
 * Central game state for the tank run, reached through a static instance. It links the scrolling
 * environment, traffic, tank, UI and particles. Speeds rise over time, and nitro or turbo speed up
 * time. Pickups and collisions become score, cash, wrecks and damage. A crash pauses play and
 * hands off to gameController until resumeFromVideo revives the tank. The saved speeds are shared
 * state that nitro, crash and revive all restore from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class tankt_main_cont : MonoBehaviour 
    {
    public static tankt_main_cont instance;

    public tankt_env_move c_envi;
    public tankt_traffic c_traffic;
    public tankt_controller c_tank;
    public tankt_ui_cont c_ui;
    public particlesController c_particles;
    public GameObject mainTank;

    public GameObject mainTankDestruct;

    public float distanceMeters;

    public GameObject item_medic;

    float oldSpeedE;
    float oldSpeedT;

    public GameObject camera_;

    bool nitroMode;
    public bool haveNitro = true;

    int mode = 1;

    public int totalBullets = 1;

    bool turbo;

    [HideInInspector]public bool pauseGP;

    public GameObject nitroParts1;

    public BoxCollider bcPlayer;
    public GameObject healParts;

    void Awake () 
    {
        instance = this;
        // mode is the stored item choice plus one. Mode 1 hides the medic item and mode 3 runs a
        // timed level.
        mode = playerPrefz.getCurrentITEM()+1;
        c_ui.init(mode);
        print ("mode:::  " + mode);
        if(mode == 1)
        {
            item_medic.SetActive(false);
        }
    }

    void Start()
    {
        if(mode == 3)
        {
            timeController.instance.startTimerLevel(50);
        }
        StartCoroutine(speedInc());
    }
    /// <summary>
    /// Raises both speeds by 1 every 5 s until paused. Start starts this coroutine.
    /// </summary>
    IEnumerator speedInc()
    {
        // The coroutine restarts itself instead of looping, so StopAllCoroutines ends the speed
        // rise.
        yield return new WaitForSeconds(5f);
        if(!pauseGP)
        {
            c_envi.speed ++;
            c_traffic.speed ++;
        }
        StartCoroutine(speedInc());
    }
    
    void Update () 
    {
    // Distance grows per frame, not per second, so it depends on the frame rate.
    if(!pauseGP)
    distanceMeters += 0.1f;
    }

    /// <summary>
    /// Only one snapshot is kept, so each call overwrites the last.
    /// </summary>
    void saveSpeeds()
    {
        oldSpeedE = c_envi.speed;
        oldSpeedT = c_traffic.speed;
    }
    void recoverSpeeds()
    {
        c_envi.speed = oldSpeedE;
        c_traffic.speed = oldSpeedT;
    }
    public void nitroOn()
    {
        nitroMode = true;
        haveNitro = false;
        saveSpeeds();

        StartCoroutine(nitroCour());
    }

    IEnumerator nitroCour()
    {
     soundManager.playNitroSound();
     // The higher timeScale also speeds up WaitForSeconds, so the 10 s wait lasts about 4.3 real
     // seconds at 2.35.
     Time.timeScale = 2.35f;
     camera_.GetComponent<Camera>().fieldOfView = 70;
     yield return new WaitForSeconds(10f);

     nitroSafeEnd();
    }

    public void turboOn()
    {
        if(pauseGP)
        return;
        if(turbo)
        return;

        print(this +" turbo");
        turbo = true;
        nitroParts1.SetActive(turbo);

        nitroMode = true;
        haveNitro = false;
        saveSpeeds();

        soundManager.playNitroSound();
        Time.timeScale = 2.35f;
    }

    public void turboOff()
    {
        if(!turbo)
        return;

        turbo = false;
        print(this +" turbo"+ turbo);
        nitroSafeEnd();
    }

    /// <summary>
    /// Shared end for nitro and turbo. It restores timeScale and the saved speeds, and returns the
    /// nitro button only if a nitro was picked up meanwhile, because nitroOn and turboOn clear
    /// haveNitro.
    /// </summary>
    void nitroSafeEnd()
    {
        nitroParts1.SetActive(turbo);
        soundManager.stopNitroSound();
     Time.timeScale = 1f;
     recoverSpeeds();
     if(haveNitro)
     c_ui.recoverNitroButton();

     nitroMode = false;
    }

    public void collisionTank(float damg)
    {
        c_tank.u_hurt_me(damg);
    }

    public void itemPickedold1(Transform other)
    {
      item_t it = other.GetComponent<item_t>();
      if(!it)
      return;

      soundManager.playFuelSound();

      if(it.item_type_number == 1)
      {
          //bullets
          totalBullets ++;
          c_ui.updateBullets();
      }
      if(it.item_type_number == 2)
      {
          //health
          c_tank.recoverHealth();
      }
      if(it.item_type_number == 3)
      {
          //nitro
          haveNitro = true;
          if(!nitroMode)
          c_ui.recoverNitroButton();
      }
    }

    public void itemPicked(Transform other)
    {
        other.gameObject.SetActive(false);
      item_t it = other.GetComponent<item_t>();
      // An object without item_t is counted as a coin. MODE 1 counts it toward the goal; other
      // modes show the count and add 1 cash.
      if(!it)
      {
      //coins
      
      soundManager.playGeneSound(0,other.position);
      c_particles.coinsPlay();
      if(statics_.MODE == 1)
      {
      levelDesignerGeneric.instance.increaseCoins();
      }
      else
      {
      levelDesignerGeneric.instance.increaseCoins2();
      cashHandler.instance.addCash(1);
      }
      return;
      }
      if(it.item_type_number == 1)
      {
         soundManager.playGeneSound(2);
         if(magnetPower.instance)
         magnetPower.instance.usePowerFunction();
      }
      else if(it.item_type_number == 2)
      {
         soundManager.playGeneSound(3);
         if(statics_.MODE == 1)
         {
         levelDesignerGeneric.instance.increaseDiamonds();
         }
         else
         {
         levelDesignerGeneric.instance.increaseDiamonds2();
         }
      }
    }
    public void explosion_()
    {
     // A running nitro or turbo is cut first, so neither can reset timeScale and speeds after the
     // crash; the speed rise stopped with it starts again.
     if(nitroMode)
     {
     StopAllCoroutines();
     turbo = false;
     nitroSafeEnd();
     StartCoroutine(speedInc());
     }
     pauseGP = true;
     // Speeds are saved before being zeroed so resumeFromVideo can put them back. After a cut
     // nitro they are the pre-nitro values already restored.
     saveSpeeds();
          c_envi.speed = 0;
            c_traffic.speed = 0;

            mainTank.SetActive(false);
            GameObject dest = Instantiate(mainTankDestruct,mainTank.transform.position,mainTank.transform.rotation);
            dest.SetActive(true);
            // The wreck is parented to the environment so it moves with the ground.
            dest.transform.parent = c_envi.transform;

            Invoke("over",1.2f);
    }
    void over()
     {
         // The scene is nearly frozen behind the failure screen until resumeFromVideo sets
         // timeScale back to 1.
         Time.timeScale = 0.02f;
    
         gameController.instance.LevelFailed_watchVideo();
     } 
     
     public void resumeFromVideo()
     {
         //start again...
         Time.timeScale = 1;
          recoverSpeeds();
          mainTank.SetActive(true);
          pauseGP = false;
          c_tank.recoverHealth();
          c_tank.reAlive();

          if(mode == 3)
          {
            timeController.instance.startTimerLevel(40);
          }
          healParts.SetActive(true);
          // The player collider stays off for 4 s while the heal effect shows, so the revived tank
          // can't be hit at once.
          bcPlayer.enabled = false;

          Invoke("revive",4f);
     }

     void revive()
     {
    healParts.SetActive(false);
          bcPlayer.enabled = true;

     }
     public void trafficCollision(Transform other)
     {
         soundManager.playCrashSound();
      item_t it = other.transform.GetComponent<item_t>();
      if(it)
      {
      if(it.item_type_number == 1)
      {
          destuctions.instance.destructVehicleB(other.transform.position);//large destruction vehicle...

      }
      if(it.item_type_number == 2)
      {
          destuctions.instance.destructVehicleC(other.transform.position);//with medium structuredvehicle..
      }
      // With rate 1, damage 1000 kills a tank of the default health in one hit, unless the 1 s
      // cooldown blocks it.
      collisionTank(1000);

      tankt_traffic.instance.re_use_vehicleB(other.transform,2);
      return;
      }
      // Traffic without item_t costs 1 point times rate and is not moved.
      collisionTank(1);
      
     }

     /// <summary>
     /// Same hit without damage. Typed vehicles give 20 cash and coin particles, untyped ones get a
     /// pooled type A wreck, and both are pushed ahead with multiplier 3.
     /// </summary>
     public void trafficCollision(Transform other, bool dontHurtMe)
     {
         soundManager.playCrashSound();
      item_t it = other.transform.GetComponent<item_t>();
      if(it)
      {
      if(it.item_type_number == 1)
      {
          destuctions.instance.destructVehicleB(other.transform.position);//large destruction vehicle...
      }
      if(it.item_type_number == 2)
      {
          destuctions.instance.destructVehicleC(other.transform.position);//with medium structuredvehicle..
      }
      tankt_traffic.instance.re_use_vehicleB(other.transform,3);
      cashHandler.instance.addCash(20); 
      c_particles.coinsPlay();
     }
     else
     {
      
      destuctions.instance.destructVehicleA(other.transform.position);
      tankt_traffic.instance.re_use_vehicleB(other.transform, 3f);
     }
     }
  
}
