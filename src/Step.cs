/*
 * Defines tutorial steps driven by TutoManager: each step shows its panel on start and hides it on
 * end, and ending a derived step asks the manager for the next one. Step02 waits for the mouse
 * button to be held for 0.35 seconds. Step03 counts down ten seconds once StartCount is set. Each
 * then shows a success message and stops updating.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using EpicToonFX;
public class Step : MonoBehaviour
{
    public Animation Anim;
    public GameObject PanelStep;
    public TutoManager MyManager;
    public virtual void StartStep()
    {
        PanelStep.SetActive(true);
    }
    public virtual void EndStep()
    {
        PanelStep.SetActive(false);
    }
}
public class Step01:Step
{
    public override void EndStep()
    {
        base.EndStep();
        MyManager.NextStep();
    }
}
public class Step02 : Step
{
    public GameObject Player;
    public GameObject Next;
    public bool Active;
    public bool StartCount;
    public float Count;
    public Text Message;
    public override void StartStep()
    {
        base.StartStep();
        Active = true;
        Player.SetActive(true);
    }
    public override void EndStep()
    {
        base.EndStep();
        MyManager.NextStep();
    }
    public void Update()
    {
        if (Active == false)
            return;
        if (Input.GetMouseButtonDown(0))
        {
            // Pressing resets the hold timer and releasing clears it, so only one continuous hold
            // of 0.35 seconds counts.
            Count = 0;
            StartCount = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Count = 0;
            StartCount = false;
        }
        if (StartCount)
        {
            Count+=Time.deltaTime;
            if(Count>=0.35f)
            {
                Player.SetActive(false);
                Next.SetActive(true);
                Anim.gameObject.SetActive(false);
                Message.DOText("Good job", 0.5f);
                // Clearing Active skips all later Update work, so the success actions run once.
                Active = false;
            }
        }



    }
}
public class Step03:Step
{
    public GameObject Ball, Home,Player;
    public float Count;
    public bool StartCount,Active;
    public Text Message,TimeTxt;
    public override void StartStep()
    {
        base.StartStep();
        Active = true;
        Ball.SetActive(true);
        Player.SetActive(true);
    }
    public override void EndStep()
    {
        base.EndStep();
        MyManager.NextStep();
    }
    public void Update()
    {
        if (Active == false)
            return;
        // The countdown runs only while StartCount is true, and nothing in this class sets it.
        if(StartCount)
        {
            if (Count <= 10)
            {
                Count += Time.deltaTime;
                // Shows the remaining whole seconds; for example, Count 3.6 gives Round(6.4) = 6.
                TimeTxt.text = (Mathf.Round(10 - Count)).ToString();
            }
            else
            {
                Ball.SetActive(false);
                TimeTxt.gameObject.SetActive(false);
                Home.SetActive(true);
                Anim.gameObject.SetActive(true);
                Message.DOText("Good job", 0.5f);

                Active = false;
            }
        }
        
    }

    public void Homebtn()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
}
