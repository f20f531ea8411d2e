using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A street character that runs away from the player on a shot or a police alarm.
/// </summary>
public class AICharacterControl : MonoBehaviour
{
    public float runDistance = 30.0f;

    public void RunOnFire()
    {
        Vector3 player = GameObject.FindGameObjectWithTag("Player").transform.position;
        Vector3 away = (transform.position - player).normalized;
        GetComponent<NavMeshAgent>().SetDestination(transform.position + away * runDistance);
        GetComponent<Animator>().SetBool("isRun", true);
    }
}
