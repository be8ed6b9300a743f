/*
 * Walks a NavMeshAgent through the children of one waypoint group in order, looping back to the
 * first. Start sets animation and agent speed, takes group wayNum from waypointsC, optionally
 * places the citizen on a waypoint, and sends the agent to child index. UpdateInd, called from
 * outside, moves on once the citizen is within radDist + 0.3 of the target, and takar ends the
 * walk.
 */
using UnityEngine;
using UnityEngine.AI;
using MoreMountains.NiceVibrations;
using MEC;

public class citizenWanders : MonoBehaviour {

    public int wayNum = 0;

    [HideInInspector]
    public Transform tPoints;

    Animator anim;
    NavMeshAgent agent;

    [Range(0.0f, 2.0f)]
    public float Speed;

    public bool directFromPoint = false;
    public bool assignWayNum = false;
    public int assignNum = 0;
    int index;
     

    public float radDist;
    float distance; //from pointReal

    bool once = false;

    void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();


        // The animator's Speed runs 0.03 below the inspector value, and the agent's speed is that
        // value scaled by offsetToNav.
        anim.SetFloat("Speed", Speed - 0.03f);
        agent.speed = Speed * offsetToNav;

        tPoints = waypointsC.instance.getWaypoints(wayNum);

        if (directFromPoint)
        {
            if (!assignWayNum)
            {
                functionDirect();
            }
            else
            {
                functionDirectAssign();
            }
        }
        initPoint();



    }

    public float offsetToNav = 1.0f;

    void functionDirect()
    {
        if (!tPoints)
            return;

        // Picks index 1 to childCount - 1 and stands on the waypoint before it, so the agent heads
        // on to the next one; with 5 children it starts on child 0 to 3.
        index = Random.Range(1, tPoints.childCount);

        transform.position = tPoints.GetChild(index - 1).position;

    }

    void functionDirectAssign()
    {
        if (!tPoints)
            return;

        if (assignNum > 0 && assignNum < tPoints.childCount)
        {
            index = assignNum;
            transform.position = tPoints.GetChild(index - 1).position;

        }
        else
        {
            // An assignNum outside 1 to childCount - 1 starts on child 0, with child 0 itself as
            // the first target.
            index = 0;
            transform.position = tPoints.GetChild(0).position;
        }

    }


    void initPoint()
    {

        // Wraps past the last child so the route loops.
        if (index >= tPoints.childCount)
        {
            index = 0;
        }

        if (agent.isActiveAndEnabled)
            agent.SetDestination(tPoints.GetChild(index).position);
    }

    public void UpdateInd()
    {

        distance = Vector3.Distance(transform.position, tPoints.GetChild(index).position);


        if (distance < radDist + 0.3f)
        {
            index++;


            initPoint();

        }
    }

    public void takar()
    {
        if (once)
            return;

        // once stops repeated hits from replaying the animation and starting more game-over calls.
        once = true;

        transform.position += Vector3.up;
        agent.enabled = false;
        this.enabled = false;

        anim.Play("hit");
        StartCoroutine(gameController.instance.delayGameOver(1.5f, "You killed a citizen!"));

    }
}
