/*
 * Gives an enemy bike health, a random colour and a death sequence. Start fills currentHealth from
 * totalHealth and paints the bike. Each collision with a layer 9 object costs damageRate / 3, then
 * blocks damage until Update has counted more than 1 s. At zero health the bike stops on its
 * spline, iTweenGeneric is enabled and controllerBikes is told of the kill.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;
using MEC;

public class healthScript : MonoBehaviour {

    public float totalHealth = 100.0f;
    public float currentHealth;

    public UnityEngine.UI.Image hp_bar;

    [HideInInspector]
    public bool isDead = false;
    /// <summary>
    /// Set on each accepted hit and cleared by Update, so at most one hit counts per second.
    /// </summary>
    private bool cantDamage = false;

    public float damageRate = 1.0f;

    [System.Serializable]
    public class bikeCustomize
    {
        public Transform playerHBody;
        public Transform body;
        public Transform wheel1;
        public Transform wheel2;
    }

    public bikeCustomize bc;

    private float cooldownTime = 0.0f;

    void Start()
    {
        // Read only once here, so totalHealth must be set before the object first becomes active.
        currentHealth = totalHealth;

        setBikeCustoms();
    }

    public void OnCollisionEnter(Collision col)
    {
          if (col.gameObject.layer == 9)
        {
            if (!isDead)
            {
                if (!cantDamage)
                {
                    cantDamage = true;

                    // With damageRate 3 and totalHealth 5, each hit removes 1, the bar reads 0.8,
                    // 0.6 and so on, and the fifth hit kills.
                    currentHealth -= damageRate / 3.0f;

                    if (hp_bar)
                    {
                        hp_bar.fillAmount = currentHealth / totalHealth;
                    }

                    Handheld.Vibrate();

                    if (soundManager.instance)
                    {
                        soundManager.instance.playTaskCompSound();

                    }

                    if (currentHealth <= 0.0f)
                    {
                        // isDead guards the whole hit path, so enemyDown is called only once per
                        // bike.
                        isDead = true;
                        GetComponent<SWS.splineMove>().Stop();
                        GetComponent<iTweenGeneric>().enabled = true;

                        if (hp_bar)
                        {
                            // Hides the object two levels above the bar image.
                            hp_bar.transform.parent.parent.gameObject.SetActive(false);
                        }

                        controllerBikes.instance.enemyDown();
                    }

                }
            }

        }
    }


    public void setBikeCustoms()
    {
        // Each channel is random in 0 to 0.999, and alpha stays 1.
        float rr = Random.Range(0f, 0.999f);
        float gg = Random.Range(0f, 0.999f);
        float bb = Random.Range(0f, 0.999f);

        Color tempCol = new Color(rr, gg, bb, 1.0f);


        meshBodyToColor(bc.playerHBody, 0, tempCol);
        meshBodyToColor(bc.body, 0, tempCol);
        // The wheels take the colour in material slot 2, the rider and body in slot 0.
        meshBodyToColor(bc.wheel1, 2, tempCol);
        meshBodyToColor(bc.wheel2, 2, tempCol);

    }

    void meshBodyToColor(Transform ren, int index, Color col)
    {
        if (!ren)
        {

            return;
        }
        Renderer tempM = ren.GetComponent<Renderer>();

        // Renderer.materials gives this renderer its own instances, so the array is edited and
        // assigned back without touching other renderers.
        Material[] tempMats = tempM.materials;

        tempMats[index].color = col;
        tempM.materials = tempMats;
    }



    void Update()
    {
        if (cantDamage)
        {
            cooldownTime += Time.deltaTime;
            if (cooldownTime > 1.0f)
            {
                cantDamage = false;
                cooldownTime = 0;
            }
        }
    }
}
