/*
 * Wraps the object horizontally across the screen edges and keeps its y.
 */
using UnityEngine;

public class FixedPosition : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        float MidlePoint = Camera.main.WorldToScreenPoint(transform.position).x;

        // Once its screen x is 5 pixels past the right edge, it jumps to the left edge's world x.
        // Past 5 pixels left of zero, it jumps to the right edge.
        if (MidlePoint >= Screen.width+5)
        {
            transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Vector2.zero).x, transform.position.y);
        }

        if (MidlePoint <= -5)
        {
            transform.position = new Vector2(Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x, transform.position.y);
        }
    }
}
