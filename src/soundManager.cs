/*
 * Owns the game's audio sources and clips. Static wrappers route calls through the instance set in
 * Awake and do nothing when there is none. Each indexed source only starts if it is not already
 * playing, so repeated calls do not restart it. The crash sound sets boolNextSound, and Update
 * then plays source 3 once timeMax has passed.
 */
using UnityEngine;

public class soundManager : MonoBehaviour
{
    public static soundManager instance;
    public AudioClip[] taskClips;
    public AudioSource taskCompAS;
    public AudioSource[] etcSounds;
    public AudioClip[] aClips;
    public bool boolNextSound = false;
    [Range(0, 5)]
    public float timeMax =0.5f;
    float delta;
    // Start is called before the first frame update
     void Awake()
    {
        instance = this;
    }
    void Start()
    {
        if (taskClips.Length > 0)
        {
            taskCompAS.clip = taskClips[0];
        }
    }

    public void playTaskCompSound()
    {

        if (!taskCompAS.isPlaying)
        {
            // A random clip is chosen each time, and taskClips needs at least one entry.
            taskCompAS.PlayOneShot(taskClips[getIndex(taskClips)]);
        }
    }
    public int getIndex(AudioClip[] arr)
    {

        return Random.Range(0, arr.Length);
    }


    public void playSoundsETC(int index)
    {
        if (!etcSounds[index].isPlaying)
        {
            etcSounds[index].Play();
        }
    }

    public void playSoundsETC(int index,Vector3 pos)
    {
        // The overload with a position plays from aClips as a one-shot at a world point, not from
        // etcSounds.
        AudioSource.PlayClipAtPoint(aClips[index], pos);
    }

    public void stopSoundsETC(int index)
    {
        if (etcSounds[index].isPlaying)
        {
            etcSounds[index].Stop();
        }
    }

    public static void playErrorSound()
    {
        if(instance)
        instance.playSoundsETC(0);
    }
    public static void playFuelSound()
    {
        if (instance)
            instance.playSoundsETC(1);
    }
    public static void playGeneSound(int i)
    {
        if (instance)
            instance.playSoundsETC(i);
    }
    /// <summary>
    /// Here i indexes aClips, not etcSounds.
    /// </summary>
    public static void playGeneSound(int i,Vector3 pos)
    {
        if (instance)
            instance.playSoundsETC(i,pos);
    }
    public static void playCrashSound()
    {
        if (instance)
        {
            instance.playSoundsETC(4);
            instance.playSoundsETC(6);
            // This flag makes Update play source 3 after a delay.
            instance.boolNextSound = true;
        }
    }
     

    public static void playMissileFireSound()
    {
        if (instance)
            instance.playSoundsETC(4);
    }
    public static void playNitroSound()
    {
        if (instance)
            instance.playSoundsETC(5);
    }
    public static void stopNitroSound()
    {
        if (instance)
            instance.stopSoundsETC(5);
    }
    // Update is called once per frame
    void Update()
    {

        if (boolNextSound)
        {
            // With timeMax at 0.5 and 60 frames a second, source 3 plays after about 31 frames.
            delta += Time.deltaTime;
            if (delta > timeMax)
            {
                boolNextSound = false;
                 instance.playSoundsETC(3);
                // The timer resets, so the next crash waits the full timeMax again.
                delta = 0;
            }
        }
        
    }
}
