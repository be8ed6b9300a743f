using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// With the defaults, the camera settles 10 units behind the target and 5 above it.
    /// </summary>
    public float distance = 10.0f;
    public float height = 5.0f;
    /// <summary>
    /// Damping times deltaTime is the fraction of the gap closed per frame. 2 at 60 fps closes
    /// about 3.3%, and a product of 1 or more snaps.
    /// </summary>
    public float heightDamping = 2.0f;
    /// <summary>
    /// LerpAngle turns the short way across 0/360, so 350 to 10 passes through 0.
    /// </summary>
    public float rotationDamping = 3.0f;
    public LayerMask lineOfSightMask = 0;
    // Use this for initialization
    void Start()
    {
        Invoke("SetTarget", 0.5f);
    }
    public void SetTarget(Transform tar)
    {
        target = tar;

    }
    /// <summary>
    /// LateUpdate runs after targets move in Update, so the camera does not trail by a frame.
    /// </summary>
    void LateUpdate()
    {
        //// Early out if we don't have a target
        if (!target) return;

        // Calculate the current rotation angles
        var wantedRotationAngle = target.eulerAngles.y;
        var wantedHeight = target.position.y + height;

        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        //// Set the position of the camera on the x-z plane to:
        //// distance meters behind the target

        transform.position = target.position;

        // The rotation holds only yaw, so the offset stays level. Height comes solely from the
        // damped value set next.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);


        //// Always look at the target
        transform.LookAt(target);
    }

    float AdjustLineOfSight(Vector3 target, Vector3 direction)
    {
        RaycastHit hit;

        if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
        {
            return hit.distance;
        }
        else
            return distance;
    }
}
