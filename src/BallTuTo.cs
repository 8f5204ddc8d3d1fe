/*
 * Runs a tutorial ball that drives the Step03 timer. Init moves the ball to the origin, holds it
 * still for two seconds, and then pushes it up and to the left or right with a sideways force of
 * one seventh of ballForce. After the push it starts the step's count and turns on gravity. A fall
 * below DownLose stops and zeroes the count, sets the text to 10 and relaunches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BallTuTo : MonoBehaviour
{
    public Transform DownLose;
    public float ballForce;
    public Step03 MyStep;

    private void Start()
    {        
        StartCoroutine(Init());
    }
    private void Update()
    {
        if (transform.position.y < DownLose.position.y)
        {
            MyStep.StartCount = false;
            MyStep.Count = 0;
            MyStep.TimeTxt.text = "10";
                        
            // Init moves the ball to the origin before its first yield, so the check fails on the
            // next frame and only one relaunch starts.
            StartCoroutine(Init());
        }
    }

    public IEnumerator Init()
    {
        
        transform.position = Vector2.zero;

        int random = Random.Range(0, 2);


        // Turning gravity off and clearing the velocity keep the ball still during the two-second
        // wait.
        transform.GetComponent<Rigidbody2D>().gravityScale = 0;
        transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        yield return new WaitForSeconds(2f);

            if (random == 0)
            {
                transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(ballForce / 7, ballForce));
            }
            else
            {
                transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(-ballForce / 7, ballForce));
            }
        
        MyStep.StartCount = true;
        transform.GetComponent<Rigidbody2D>().gravityScale = 1;
    }

    
}
