/*
 * Eases the camera toward target's position and rotation every frame, moving it by a share of
 * Time.deltaTime * speed of the gap that is left, so it slows as it gets close.
 */
using UnityEngine;

public class MainMenuCamera : MonoBehaviour
{
    public Transform target;
    Quaternion targetlook;
    public float distance;
    Vector3 destination;
    Vector3 projection;
    public float speed = 1.0f;

    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        // Example: speed 1 at 60 fps covers about 1/60 of the remaining gap each frame.
        transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * speed);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime * speed);
    }
}
