/*
 * Recolours, retextures or overwrites the properties of the materials in mats by the stored gun
 * index. Start takes that index, or zTestingOpt_i when zTestingOpt is set, and applies each
 * enabled option in turn: colour, then texture, then material copy.
 */
using UnityEngine;
using MEC;

public class paintChange : MonoBehaviour {

    public bool useColor = false;
    public bool useTexture = false;
    public bool useMaterialC = false;
    public Color[] colors;
    public Texture[] textures;
    public Material[] materialsC;


    public bool zTestingOpt = false;
    public int zTestingOpt_i;
    /// <summary>
    /// this is for single mat for 1 gun, if multiple mats, then we need to set size > 1
    /// </summary>
    public Material[] mats;

    // Use this for initialization
    void Start()
    {
        int index = playerPrefz.getCurrentGun();

        if (zTestingOpt)
            index = zTestingOpt_i;

        if (useColor)
        {
            changeColor(index);
        }

        if (useTexture)
        {
            changeTexture(index);
        }

        if (useMaterialC)
        {
            changeMaterialC(index);
        }

    }


    public void changeColor(int index)
    {
        for (int i = 0; i < mats.Length; i++)
        {
            // Every material in mats gets the same entry, so index 2 sets colors[2]; the change
            // reaches every renderer using these Material objects.
            mats[i].color = colors[index];
        }
    }



    public void changeTexture(int index)
    {
        for (int i = 0; i < mats.Length; i++)
        {
            mats[i].mainTexture = textures[index];
        }
    }


    public void changeMaterialC(int index)
    {
        for (int i = 0; i < mats.Length; i++)
        {
            mats[i].CopyPropertiesFromMaterial(materialsC[index]);
        }
    }


	
	void Update123 () {
	
	}
}
