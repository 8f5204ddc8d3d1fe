/*
 * Launches a ball after a two-second wait and sets LineRendererAI's static flag when the ball
 * collides.
 */
using UnityEngine;

public class BallMovement1 : MonoBehaviour {
	public Rigidbody2D rb2d;
	public float ballForce;
	float startTime;
	public bool GameLevel;

    public bool newRound = true;

    // Use this for initialization
    System.Collections.IEnumerator Start () 
	{
        yield return new WaitForSeconds(2f);
        RandomDitection();
    }

    //collision
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any hit except on an object named SubCollider sets ballGoesUp, and a hit on one named
        // Collider also plays sound 3.
        if (collision.gameObject.name != "SubCollider")
        {
            LineRendererAI.ballGoesUp = true;
        }
        if (collision.gameObject.name == "Collider")
        {
            SceneComunicator.Instance.PlaySound(3);
        }
    }

    public void RandomDitection()
	{
        // Integer Random.Range excludes the maximum, so random is 0 or 1.
        int random = Random.Range(0,2);		

		// In a game level the push is diagonal and gravity is turned on; for example, ballForce
		// 700 gives (100, 700) or (-100, 700). Otherwise the ball is pushed straight up or down
		// and gravity is left as it is.
		if(GameLevel)
		{
            GameManager.Instance.EndGame = false;
            if (random==0)
			{
				rb2d.AddForce (new Vector2 (ballForce/7, ballForce));
			}else{
				rb2d.AddForce (new Vector2 (-ballForce/7, ballForce));
			}
            transform.GetComponent<Rigidbody2D>().gravityScale = 1;
        }else{
			if(random==0)
			{
				rb2d.AddForce(new Vector2(0, ballForce));
			}else{
				rb2d.AddForce(new Vector2(0, -ballForce));
			}
		}
	}
}
