/*
 * Wraps the object between the Left and Right markers on x and keeps its y and z.
 */
using UnityEngine;

public class MaxPosition : MonoBehaviour
{
    public Transform Left;
    public Transform Right;

    private void Update()
    {
        // Reaching or passing Left moves it to Right, and the else branch allows only one jump per
        // frame.
        if(transform.position.x<=Left.position.x)
        {
            transform.position = new Vector3(Right.position.x, transform.position.y, transform.position.z);
        }

        else if (transform.position.x >= Right.position.x)
        {
            transform.position = new Vector3(Left.position.x, transform.position.y, transform.position.z);
        }
    }
}
