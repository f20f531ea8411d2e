using UnityEngine;

public class MoveBetweenPoints : MonoBehaviour
{
    Vector2 direction = Vector2.right;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Moves 0.1 units per frame and turns back at x = 4 and x = -4.
        transform.Translate(direction * 0.1f);
        if (transform.position.x >= 4.0f)
        {
            direction = -Vector2.right;
        }

        if (transform.position.x <= -4.0f)
        {
            direction = Vector2.right;
        }
    }
}
