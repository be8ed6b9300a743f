/*
 * Holds per-level settings indexed by level number minus one, so level 3 reads levelData[2]. Start
 * starts the timer only if that level's useTime is set, and current() serves speed and health to
 * controllerBikes.
 */
using UnityEngine;


public class levelDesignBikes : MonoBehaviour {

    [System.Serializable]
    public struct ld_data
    {
        public bool useTime;
        public int time;
        public int health;
        public float speed;
    }
    public ld_data[] levelData;

    public timeController tc;
    int levelNo;

	// Use this for initialization
	void Start () {
        levelNo = playerPrefz.getCurrentLevel(1);

        

        if (levelData[levelNo-1].useTime)
        {
            tc.startTimerLevel(levelData[levelNo-1].time);
        }
                
	}
	
    public ld_data current()
    {
        return levelData[playerPrefz.getCurrentLevel(1)-1];
    }


	void Update1 () {
		
	}
}
