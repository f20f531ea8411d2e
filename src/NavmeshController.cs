/*
 * Makes a character wander the NavMesh by picking a random reachable point nearby whenever its
 * agent comes to a stop. When a trigger tagged fightingOrgan hits it while GlobalConstant.isAttack
 * is set, it heads for the player and the animator switches from running to attacking.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavmeshController : MonoBehaviour
{
    NavMeshAgent agent;
    Animator h_animator;
    Transform player;
    bool isAttack;

    // Use this for initialization
    void Start()
    {
        h_animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").transform;

        if (agent.desiredVelocity.magnitude < 0.1f)
        {
            agent.SetDestination(RandomNavmeshLocation(10));       
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (agent.enabled)
        {
            // Returns while a path is still being worked out; desiredVelocity is near zero then,
            // and without this check a new point would be requested.
            if (agent.pathPending)
                return;

            // Once the agent has stopped, as in Start, it walks on to a new random point.
            if (agent.desiredVelocity.magnitude < 0.1f)
                agent.SetDestination(RandomNavmeshLocation(20));
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "fightingOrgan" && GlobalConstant.isAttack)
        {         
            print("KickHit");
            // Gets the player's position once at the hit; the agent does not keep following the
            // player afterwards.
            agent.SetDestination(player.transform.position);
            isAttack = true;
            AttackAnimControl(isAttack);
        }
    }

    void AttackAnimControl(bool h_attack)
    {
        // isRun is always set opposite to isAttack.
        h_animator.SetBool("isAttack", h_attack);
        h_animator.SetBool("isRun", !h_attack);
    }

    /// <summary>
    /// Takes a random point in a sphere of the given radius around the agent and snaps it to the
    /// nearest NavMesh point within that radius, using area mask 1. If no point is found, it
    /// returns Vector3.zero, the world origin.
    /// </summary>
    public Vector3 RandomNavmeshLocation(float radius)
    {
        Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * radius;
        randomDirection += transform.position;
        NavMeshHit hit;
        Vector3 finalPosition = Vector3.zero;
        if (NavMesh.SamplePosition(randomDirection, out hit, radius, 1))
        {
            finalPosition = hit.position;
        }
        return finalPosition;
    }
}
