/*
 * Starts the gameplay scene whose build index is held in statics_.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelSelection : MonoBehaviour {

    public void realPlay() {
        SceneManager.LoadScene(statics_.scene_number_gamePlay);
    }
}
