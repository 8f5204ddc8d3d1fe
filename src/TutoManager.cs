/*
 * Runs the tutorial's ordered list of steps, and MySteps needs at least one entry. Start begins
 * the first step, and NextStep starts the following one unless the last is already running. Skip
 * ends the current step during the first two steps, and from the third step on it loads scene 0.
 */
using EpicToonFX;
using System.Collections.Generic;
using UnityEngine;

public class TutoManager : MonoBehaviour
{
    public Step CurrentStep;
    public int IndexCurrentStep;
    public List<Step> MySteps;
    // Start is called before the first frame update
    void Start()
    {
        IndexCurrentStep = 0;
        CurrentStep = MySteps[IndexCurrentStep];
        CurrentStep.StartStep();
    }
	
	public void NextStep()
    {
        if(IndexCurrentStep<MySteps.Count-1)
        {
            IndexCurrentStep++;
            CurrentStep = MySteps[IndexCurrentStep];
            CurrentStep.StartStep();
        }
    }
    public void Skip()
    {
        if (CurrentStep != null)
        {
            if(IndexCurrentStep < 2)
            {
                CurrentStep.EndStep();
            }
            else
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            }
        }
    }

}
