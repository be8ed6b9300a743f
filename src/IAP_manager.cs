/*
 * Hides the no-ads button once a PlayerPrefs flag exists; no_adsFunction writes the flag and
 * reruns Start so the button hides at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAP_manager : MonoBehaviour
{
    public Button restore;
    public Button no_ads;

    //adsfreeID
    public const string ADS_FREE = "ADS_FREE";
    // Use this for initialization
    void Start ()
    {
        if (adsFreeF())
        {
            no_ads.gameObject.SetActive(false);
        }

	}
	
	public void restoreFunction()
    {

    }

    public void no_adsFunction()
    {
        if (!PlayerPrefs.HasKey(ADS_FREE))
        {
            PlayerPrefs.SetInt(ADS_FREE, 10);
        }
        Start();
    }

    /// <summary>
    /// Only the presence of the key counts; the stored value is never read.
    /// </summary>
    public static bool adsFreeF()
    {
            return PlayerPrefs.HasKey(ADS_FREE);
    }
}
