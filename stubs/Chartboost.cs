// Stand-in for the Chartboost ads SDK: showing an interstitial writes its location to the log.
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation { Default, Quit, Settings, PlayBtn, ControlsBtn, LevelBtnClick, LevelComplete, LevelFail, Pause }

    public class Chartboost
    {
        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: showing an interstitial at " + location);
        }
    }
}
