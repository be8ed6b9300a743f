// Stand-in for Simple Waypoint System (SWS): a path of waypoints and a mover that walks it at its speed, looping.
using UnityEngine;

namespace SWS
{
    // The children of this object are the path's waypoints, in order.
    public class PathManager : MonoBehaviour
    {
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5;
        public int startPoint;

        bool moving, placed;
        int next;

        void Start()
        {
            StartMove();
        }

        public void StartMove()
        {
            moving = pathContainer;
            placed = false;
        }

        public void SetPath(PathManager newPath)
        {
            Stop();
            pathContainer = newPath;
            StartMove();
        }

        public void Stop()
        {
            moving = false;
        }

        void Update()
        {
            if (!moving || !pathContainer || pathContainer.transform.childCount == 0)
            {
                return;
            }
            Transform path = pathContainer.transform;
            int count = path.childCount;
            // The walk begins at startPoint on the first frame, so a startPoint set right after SetPath counts.
            if (!placed)
            {
                int first = Mathf.Clamp(startPoint, 0, count - 1);
                transform.position = path.GetChild(first).position;
                next = (first + 1) % count;
                placed = true;
            }
            float step = speed * Time.deltaTime;
            for (int i = 0; i <= count && step > 0; i++)
            {
                Vector3 way = path.GetChild(next).position - transform.position;
                if (way.magnitude > step)
                {
                    transform.position += way.normalized * step;
                    return;
                }
                transform.position = path.GetChild(next).position;
                step -= way.magnitude;
                next = (next + 1) % count;
            }
        }
    }
}
