using UnityEngine;

/// <summary>
/// The computer's player in the match against the computer. On the ball, it draws one short line
/// just above the ball in the upper half each time the ball comes back up, as DrawLine does for the
/// player below.
/// </summary>
public class LineRendererAI : MonoBehaviour
{
    // Set by BallMovement1 on any contact but the computer's own line, so it draws once per return.
    public static bool ballGoesUp;
    public bool hard;
    public Color ColorRed = new Color(1, 0, 0);
    public float lineLength = 1.5f;
    public float lineSize = 0.08f;
    public float distance = 0.5f;

    void Start()
    {
        // Also answers a first serve that goes up.
        ballGoesUp = true;
    }

    void Update()
    {
        if (ballGoesUp && Camera.main.WorldToScreenPoint(transform.position).y > Screen.height / 2)
        {
            ballGoesUp = false;
            // Hard centres the line on the ball; easy shifts it sideways, up to a whole length, so
            // the ball can pass.
            float shift = hard ? 0 : Random.Range(-lineLength, lineLength);
            Vector3 center = new Vector3(transform.position.x + shift, transform.position.y + distance, 0);
            newLine(center - new Vector3(lineLength / 2, 0, 0), center + new Vector3(lineLength / 2, 0, 0));
        }
    }

    void newLine(Vector3 p, Vector3 s)
    {
        // Not parented to the ball, so the line stays where it was drawn.
        GameObject lineObject = new GameObject("Line");
        LineRenderer line = lineObject.AddComponent<LineRenderer>();
        line.material = new Material(Shader.Find("Sprites/Default"));
        line.startColor = ColorRed;
        line.endColor = ColorRed;
        line.positionCount = 2;
        line.SetPosition(0, p);
        line.SetPosition(1, s);
        line.startWidth = lineSize;
        line.endWidth = lineSize;
        line.useWorldSpace = true;
        // Named "SubCollider", so touching it does not set ballGoesUp again.
        GameObject go = new GameObject("SubCollider");
        go.transform.position = (p + s) / 2;
        go.transform.right = (s - p).normalized;
        BoxCollider2D coll = go.AddComponent<BoxCollider2D>();
        coll.size = new Vector3((s - p).magnitude, lineSize, lineSize);
        go.transform.parent = lineObject.transform;
        Destroy(line.material, 1);
        Destroy(lineObject, 1);
    }
}
