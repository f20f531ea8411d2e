using UnityEngine;

/// <summary>
/// Enabled by a pickup or drop point. On pickup it walks to the car's door, opens it and takes the
/// seat; on drop it gets out at the door. Then it lets the car go and switches itself off.
/// </summary>
public class AIPassenger : MonoBehaviour
{
    public Transform doorPoint;
    public Transform sitPoint;
    public GameObject triggerHandle;
    public float speed = 3.0f;

    void Update()
    {
        // The handle trigger stands for the open door: the passenger goes to the seat through it.
        Transform goal = GlobalConstant.passengerInCar && triggerHandle.activeSelf ? sitPoint : doorPoint;
        transform.position = Vector3.MoveTowards(transform.position, goal.position, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, goal.position) > 0.01f)
        {
            return;
        }
        if (GlobalConstant.passengerInCar && !triggerHandle.activeSelf)
        {
            triggerHandle.SetActive(true);
            return;
        }
        triggerHandle.SetActive(false);
        GameObject.FindGameObjectWithTag("P_Vehicle").GetComponent<Rigidbody>().isKinematic = false;
        enabled = false;
    }
}
