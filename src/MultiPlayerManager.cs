/*
 * Runs a two-sided match. Each frame it checks whether the ball has passed the Up or Down marker
 * and scores a point for blue or red respectively. It then either ends the match at MaxScore or
 * restarts play after a goal animation. At every goal the ball is parked and deactivated, and only
 * the Goal coroutine reactivates it, so no further goals register until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MultiPlayerManager : MonoBehaviour {

    public Transform Ball;
    public Transform IntBallPosition;

    public Transform Up;
    public Transform Down;

    public Text BlueScoreTxt;
    public Text RedScoreTxt;
    public Text ScoreTxt;

    public int MaxScore;

    public int BlueScore;
    public int RedScore;

    public Animation GoalMotion;
    public Animation PanelGameOver;

    public GameObject BlueTxt;
    public GameObject RedTxt;

    [Header("Fx Params")]
    public GameObject FxGoal;

	void Start () {
		
	}
	
	void Update () {

        if (Ball.position.y >= Up.position.y)
        {
            // Resetting and deactivating the ball stops this check from scoring again on the next
            // frame.
            Ball.position = IntBallPosition.position;
            Ball.gameObject.SetActive(false);

            BlueScore++;
            BlueScoreTxt.text = BlueScore.ToString();
            
            SceneComunicator.Instance.PlaySound(4);

            CheckScore("blue");
        }

        if (Ball.position.y <= Down.position.y)
        {
            Ball.position = IntBallPosition.position;
            Ball.gameObject.SetActive(false);

            RedScore++;
            RedScoreTxt.text = RedScore.ToString();

            SceneComunicator.Instance.PlaySound(4);

            CheckScore("red");
        }
	}

    public IEnumerator Goal()
    {
        GoalMotion.gameObject.SetActive(true);
        GoalMotion.Play();
        Destroy(Instantiate(FxGoal,Vector2.zero, FxGoal.transform.rotation), 2);

        yield return new WaitForSeconds(3.0f);

        Ball.gameObject.SetActive(true);
        GoalMotion.gameObject.SetActive (false);
        Ball.GetComponent<BallMovement1> ().RandomDitection ();
    }

    /// <summary>
    /// Exact equality is enough because scores rise by one per goal; with MaxScore 3, blue going
    /// from 2 to 3 calls EndGame(BlueTxt) instead of Goal, which leaves the ball inactive.
    /// </summary>
    public void CheckScore(string name)
    {
        if (name == "blue")
        {
            if (BlueScore == MaxScore)
            {
                EndGame(BlueTxt);
            }
            else
            {
                StartCoroutine(Goal());
            }
        }

        else
        {
            if (RedScore == MaxScore)
            {
                EndGame(RedTxt);
            }
            else
            {
                StartCoroutine(Goal());
            }
        }
    }

    public void EndGame(GameObject winTxt)
    {
        SceneComunicator.Instance.AddNbrParty();

        winTxt.SetActive(true);

        // Formats blue then red, for example "3 : 1".
        ScoreTxt.text = BlueScore.ToString() + " : " + RedScore.ToString();
        
        PanelGameOver.Play();
    }

    /// <summary>
    /// Home and Restart both play clip 6, then load build index 0 and 1 respectively.
    /// </summary>
    public void Home()
    {
        SceneComunicator.Instance.PlaySound(6);
        SceneManager.LoadScene(0);
    }

    public void Restart()
    {
        SceneComunicator.Instance.PlaySound(6);
        SceneManager.LoadScene(1);
    }
}
