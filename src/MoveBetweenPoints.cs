using UnityEngine;

public class MoveBetweenPoints : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Moves 0.1 units per frame. Below x = 4 the second translate undoes the first.
        transform.Translate(Vector2.right * 0.1f);
        if (transform.position.x <= 4.0f)
        {
            transform.Translate(-Vector2.right * 0.1f);
        }

        // An exact float comparison rarely matches after repeated 0.1 steps.
        if (transform.position.x == -4.0f)
        {
            transform.Translate(Vector2.right * 0.1f);
        }
    }
}
