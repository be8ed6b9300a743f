using UnityEngine;

/// <summary>
/// The on-foot player: walks on the ground plane from the move axes at its speed.
/// </summary>
public class Character_Controller : MonoBehaviour {

    public float speed = 5f;

    void Update() {
        float h = InputManager.instance.GetAxis(InputManager.instance.MoveHorizontal);
        float v = InputManager.instance.GetAxis(InputManager.instance.MoveVertical);
        transform.Translate(new Vector3(h, 0, v) * speed * Time.deltaTime);
    }

    public void stopPlayer() {
        enabled = false;
    }
}
