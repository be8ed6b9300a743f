/*
 * After a half-second delay, calls UpdateInd on every entry of arrayCitizens once every three
 * frames.
 */
using UnityEngine;
using System.Collections;
public class updateSaving : MonoBehaviour
{

    public citizenWanders[] arrayCitizens;
    bool start;

    int count;
    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        start = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            // count starts at 0, so the updates run on frames 3, 6, 9 and so on after the delay.
            count++;
            if (count % 3 == 0)
            {
                for (int i = 0; i < arrayCitizens.Length; i++)
                {
                    arrayCitizens[i].UpdateInd();
                }
            }
        }
    }
}
