// Stand-in for the Standard Assets explosion force (UnityStandardAssets.Effects) with the game's EXP call: pushes the rigidbodies near it away from it.
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float radius = 10;

        // Each moving rigidbody within radius gets a push away from a point one unit below this one, so a body
        // lying right on it is thrown up; the push fades to nothing at the radius.
        public void EXP(float force)
        {
            Vector3 centre = transform.position;
            foreach (Rigidbody body in FindObjectsOfType<Rigidbody>())
            {
                float distance = Vector3.Distance(body.transform.position, centre);
                if (body.isKinematic || distance > radius)
                {
                    continue;
                }
                Vector3 away = (body.transform.position - (centre + Vector3.down)).normalized;
                body.AddForce(away * force * (1 - distance / radius), ForceMode.Impulse);
            }
        }
    }
}
