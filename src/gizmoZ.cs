/*
 * Draws an editor gizmo at this object in the chosen color: a line of length size_y along local
 * up, or a cube with side size_y.
 */
using UnityEngine;

public class gizmoZ : MonoBehaviour {
    public float size_y = 1;
    public enum type { line, cube }
    public Color color = Color.white;
    public type type_ = type.cube;
    

    void OnDrawGizmos() {
        Gizmos.color = color;
        if (type_ == type.line) {
            Gizmos.DrawLine(transform.position, transform.position + transform.up * size_y);
        }
        if (type_ == type.cube) {
            Gizmos.DrawCube(transform.position, Vector3.one * size_y);
        }
    }


}
