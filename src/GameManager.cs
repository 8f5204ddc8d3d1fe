/*
 * Runs one round of the goal game: it keeps the lives, the countdown and the goal count, reacts to
 * goals and misses, and decides between win and loss. Awake publishes the singleton, and Start
 * asks SceneComunicator to feed the level settings into Init. Update counts down until time runs
 * out. Setting EndGame stops the timer and is read by other scripts such as DestroyEnd. Goal and
 * TakeDamage set EndGame, destroy the ball and show feedback. After two seconds a coroutine either
 * ends the round or spawns a new ball through CreatBall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    #region Variables
    public static GameManager Instance;

    [Header("Ball Params")]
    #region Ball Params
    public Transform DownLose;
    public GameObject MyBall;
    public GameObject CurrentBall;
    public Animation BackGround;
    #endregion
    #region Stat Params
    [Header("Stat Params")]
    public Transform LifeParent;
    #endregion
    #region Ui Params 
    [Header("Ui Params")]
    public PanelGameOver PanelGameOver;
    public GameObject MissedMotion, GoalMotion, ButtonNext;

    public Text TimeTxt, GoalTxt;
    #endregion
    #region Game Params
    [Header("Game Params")]
    public bool EndGame;
    public int NbrGoal;
    public float Count;
    public int IndexTrailBall;
    #endregion
    #region Level Params
    [Header("Level Params")]
    public GameObject LeftBar, RightBar;
    public int Life, LifeMax, MaxGoal;
    public float TimeGame;
    #endregion
    #region Fx Params
    [Header("Fx Params")]
    public GameObject FxGoal;
    public List<GameObject> BadEmoji, GoodEmoji;
    public Transform PivotEmoji;
    #endregion
    #endregion

    void Awake()
    {
        Instance = this;
        // Random.Range with ints excludes the upper bound, so this is a valid child index of
        // CurrentBall.
        IndexTrailBall = Random.Range(0, CurrentBall.transform.childCount);
    }

    void Start()
    {
        SceneComunicator.Instance.InitGame();
    }

    void Update()
    {
        if (EndGame)
            return;
        if (Count > 0)
        {
            Count -= Time.deltaTime;
            // The remaining time is shown rounded, so 12.6 displays as 13.
            TimeTxt.text = Mathf.Round(Count) + "";
        }
        else
        {
            // GameOver sets EndGame, so this branch runs only once.
            Destroy(CurrentBall);
            GameOver();
        }
    }

    public void Init(int life, float time, int maxGoal, bool leftBar, bool rightBar)
    {
        // Turns on the first life icons under LifeParent; it needs at least that many children.
        for (int i = 0; i < life; i++)
        {
            LifeParent.GetChild(i).gameObject.SetActive(true);
        }
        Life = life;
        LifeMax = Life;
        TimeGame = time;
        TimeTxt.text = TimeGame.ToString();
        Count = TimeGame;
        MaxGoal = maxGoal;
        GoalTxt.text = "0/" + MaxGoal.ToString();
        LeftBar.SetActive(leftBar);
        RightBar.SetActive(rightBar);

    }
    #region Goal
    public void Goal()
    {
        EndGame = true;
        Destroy(Instantiate(FxGoal, Vector2.zero, FxGoal.transform.rotation), 2);
        SceneComunicator.Instance.PlaySound(4);
        int index = Random.Range(0, GoodEmoji.Count);
        Destroy(Instantiate(GoodEmoji[index], PivotEmoji.position, GoodEmoji[index].transform.rotation), 2);

        NbrGoal++;
        GoalTxt.text = NbrGoal + "/" + MaxGoal;
        Destroy(CurrentBall);
        GoalMotion.SetActive(true);
        StartCoroutine(CheckWin());

    }

    public IEnumerator CheckWin()
    {
        yield return new WaitForSeconds(2);
        GoalMotion.SetActive(false);
        // The round is won only once the goal count reaches MaxGoal exactly.
        if (MaxGoal == NbrGoal)
        {
            Win();
        }
        else
            CreatBall();
    }
    #endregion
    #region Take Damage
    public void TakeDamage()
    {
        EndGame = true;
        int index = Random.Range(0, BadEmoji.Count);
        Destroy(Instantiate(BadEmoji[index], PivotEmoji.position, BadEmoji[index].transform.rotation), 2);
        SceneComunicator.Instance.PlaySound(5);

        Destroy(CurrentBall);
        Life--;
        // After the decrement, Life is the index of the icon just lost, so with 3 lives the first
        // miss hides child 2.
        LifeParent.GetChild(Life).transform.GetChild(0).gameObject.SetActive(false);
        Camera.main.GetComponent<Animation>().Play();
        MissedMotion.SetActive(true);
        StartCoroutine(CheckLoce());
    }

    public IEnumerator CheckLoce()
    {
        yield return new WaitForSeconds(2);
        MissedMotion.SetActive(false);
        if (Life <= 0)
        {
            GameOver();
        }
        else
            CreatBall();
    }
    #endregion

    public void GameOver()
    {
        EndGame = true;
        SceneComunicator.Instance.AddNbrParty();
        // A loss records zero stars for the level.
        SceneComunicator.Instance.SetStarLevel(0);     
        PanelGameOver.Open(0,"GameOver");

    }

    public void Win()
    {
        EndGame = true;
        ButtonNext.gameObject.SetActive(true);
        SceneComunicator.Instance.SetStarLevel(GetStars());
        PanelGameOver.Open(GetStars(),"Winner");
    }

    public void CreatBall()
    {
        CurrentBall = Instantiate(MyBall, Vector2.zero, Quaternion.identity);
        // The spawned ball gets the lower loss boundary and is marked as playing in a level.
        CurrentBall.GetComponent<BallBehaviour>().DownLose = DownLose;
        CurrentBall.GetComponent<BallMovement1>().GameLevel = true;
    }

    /// <summary>
    /// Stars start at 1. Add one if no life was lost and one if more than half the time remains.
    /// With TimeGame 60, Count 35 and 2 of 3 lives, the result is 2.
    /// </summary>
    public int GetStars()
    {
        int nbrStar = 1;
        if(Life == LifeMax)
            nbrStar++;
        if(Count > (TimeGame / 2))
            nbrStar++;
        return nbrStar;
    }

    public void Home()
    {
        SceneManager.LoadScene(0);
    }

    public void Next()
    {
        SceneComunicator.Instance.Next();
    }
}
