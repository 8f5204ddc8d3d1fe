/*
 * Lets the player draw short strokes with the pointer. Each stroke is a LineRenderer plus a chain
 * of short box colliders laid along it. A press starts a new line object: it is blue in single
 * player, and in multiplayer it is blue on the lower half of the screen and red on the upper half.
 * While the button is held, each new world-space point extends the renderer and adds a collider
 * between the last two points. The stroke stops growing once the pointer has moved more than
 * p1limit pixels from where it started.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawLine : MonoBehaviour
{
    
    LineRenderer line;
    bool isMousePressed;
    public Color ColorBlue, ColorRed;
    public bool MultiPlayer;

    GameObject lineObject;
    List<Vector3> pointsList;
    Vector3 mousePos, startPos, endPos;
    public LineTextureMode tm;
    public float p1limit = Screen.width / 3.5f;
    public float lineSize = 0.08f;


    // Use this for initialization
    void Start()
    {
        // The limit is recomputed from the current screen width, so a 1080-pixel-wide screen
        // allows about 308.6 pixels of travel.
        p1limit = Screen.width / 3.5f;
        Debug.LogError(Screen.height);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startPos = Input.mousePosition;
            isMousePressed = true;
            if(!MultiPlayer)
                newLine(ColorBlue);
            else
            {
                // Screen y is measured from the bottom, so a press below the middle starts a blue
                // line.
                if (Input.mousePosition.y < Screen.height / 2)
                    newLine(ColorBlue);
                else
                    newLine(ColorRed);
            }
        }
        else if (Input.GetMouseButtonUp(0))
            isMousePressed = false;

        // After the renderer is destroyed one second into a stroke, this check fails, and holding
        // the button longer adds nothing.
        if (isMousePressed && line)
        {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The point is flattened onto z = 0 so the 2D colliders lie in the play plane.
            mousePos.z = 0;
            endPos = Input.mousePosition;
            // Distance is measured in screen pixels from the press point. The point for this frame
            // is still added.
            if (Vector3.Distance(startPos, endPos) > p1limit)
                isMousePressed = false;
            // If the pointer has not moved, the same point is skipped, which avoids a zero-length
            // segment.
            if (!pointsList.Contains(mousePos))
            {
                pointsList.Add(mousePos);
                // Resetting the count to the list size trims the 100 positions set in newLine, so
                // only drawn points render.
                line.SetVertexCount(pointsList.Count);
                line.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1]);
                Vector3 p = mousePos;
                Vector3 s = mousePos;
                // With only one point, indexing Count - 2 throws. p and s then both stay at that
                // point, giving a zero-length collider there.
                try
                {
                    p = pointsList[pointsList.Count - 2];
                    s = pointsList[pointsList.Count - 1];
                }
                catch (System.Exception)
                {
                }
                GameObject go = new GameObject("Collider");
                // A segment from (0,0) to (2,0) gives a collider centred at (1,0), turned along
                // +x, 2 long and lineSize high.
                go.transform.position = (p + s) / 2;
                go.transform.right = (s - p).normalized;
                BoxCollider2D coll = go.AddComponent<BoxCollider2D>();
                coll.size = new Vector3((s - p).magnitude, lineSize, lineSize);
                go.transform.parent = lineObject.transform;
                Destroy(go, 1);
            }


        }
    }

    void newLine(Color color)
    {
        lineObject = new GameObject();
        lineObject.name = "Line";
        lineObject.transform.parent = this.gameObject.transform;
        line = lineObject.AddComponent<LineRenderer>();
        line.material = new Material(Shader.Find("Sprites/Default"));
        line.startColor = color;
        line.endColor = color;
        line.SetVertexCount(400);
        line.numCornerVertices = 400;
        line.numCapVertices = 50;
        // This overrides the 400 set above; Update then resizes it to the number of drawn points.
        line.positionCount = 100;
        line.SetWidth(lineSize, lineSize);
        line.useWorldSpace = true;
        pointsList = new List<Vector3>();
        // Only the renderer and its material are destroyed after one second. The "Line" object
        // stays as the parent of the segment colliders, which are all gone one second later.
        Destroy(line, 1);
        Destroy(line.material, 1);
        Destroy(lineObject, 2);
    }
}
