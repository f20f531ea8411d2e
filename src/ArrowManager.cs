using UnityEngine;

/// <summary>
/// Points the player's arrow at the next checkpoint and carries the pizza bag.
/// </summary>
public class ArrowManager : MonoBehaviour
{
    public Transform target;
    public GameObject arrow;
    public GameObject bag;

    void Update()
    {
        if (target != null)
        {
            arrow.transform.LookAt(target);
        }
    }

    public void BagOn()
    {
        bag.SetActive(true);
    }
}
