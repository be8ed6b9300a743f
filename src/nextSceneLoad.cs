/*
 * Waits a configurable delay, then loads the scene that follows the active one in build order.
 * Awake first runs playerPrefz.onceInADevice. Start is a coroutine, so Unity runs the wait and the
 * load without any other call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class nextSceneLoad : MonoBehaviour
{
    public float delay_to_load;
    AsyncOperation AsyncO;
    void Awake()
    {
        playerPrefz.onceInADevice();
    }
    // Start is called before the first frame update
    IEnumerator Start()
    {
        // Mathf.Abs makes a negative delay count as positive. Adding 0.01 means zero still waits
        // 0.01 seconds.
        yield return new WaitForSeconds(Mathf.Abs(delay_to_load) + 0.01f);
        int lvlNo = SceneManager.GetActiveScene().buildIndex + 1;
        SceneManager.LoadScene(lvlNo);
    }
    IEnumerator Start123()
    {
        int lvlNo = SceneManager.GetActiveScene().buildIndex + 1;
        // Activation is held off so that loading can start before the delay runs out.
        AsyncO = SceneManager.LoadSceneAsync(lvlNo, LoadSceneMode.Single);
        AsyncO.allowSceneActivation = false;
        yield return new WaitForSeconds(Mathf.Abs(delay_to_load) + 0.01f);
        AsyncO.allowSceneActivation = true;
        while (!AsyncO.isDone)
        {
            print(AsyncO.isDone);
            print("+ " + AsyncO.progress);
            yield return null;
        }
        print("+ " + AsyncO.progress);
        print(AsyncO.isDone + "  done off ");
    }
    void funcc()
    {
        while (true)
        {
            print("+ " + AsyncO.progress);
        }
    }

}
