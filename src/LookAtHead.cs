using UnityEngine;

/// <summary>
/// Turns this object every frame to face target; target must be set.
/// </summary>
public class LookAtHead : MonoBehaviour
{
    public Transform target;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target);

    }
}
