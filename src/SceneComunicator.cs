/*
 * Keeps one persistent object across scene loads that stores the current level and obstacle
 * settings, the played-level records and the shared audio source. Awake makes the first instance
 * the singleton and fills MyLevels from the children of LevelParant. Next copies the next level's
 * settings into its fields and loads scene 3, where InitGame and InitObstacle hand those fields to
 * GameManager and ObstacleManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System;

public class SceneComunicator : MonoBehaviour {

    public static SceneComunicator Instance;

    #region Infos

    public List<LevelPlay> MylevelPlay = new List<LevelPlay>();
    public List<Level> MyLevels = new List<Level>();

    public int NumLevelWin;
    public int NbrStarWin;
    public bool IsHard;

    public bool FirstTime;

    public int NbrParty;
    [Header("Game Params")]
    public bool LeftBar;
    public bool RightBar;

    public int Life;
    public int MaxGoal;
    public float TimeGame;
    
    [Header("Obstacles Params")]
    public bool Needle;

    public bool Wood;

    public bool Mine;

    public bool Rocket;

    public bool Bird;
    public float TimeInstantiate;

    [Header("Audio Params")]
    public AudioSource MyAudio;
    public AudioClip[] Clips;
	public Transform LevelParant;

    #endregion

    private void Awake()
    {
        // Later copies destroy themselves, so the first instance and its lists survive.
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;

			foreach (Transform t in LevelParant) 
			{
				MyLevels.Add (t.GetComponent<Level> ());
			}
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void AddNbrParty()
    {
        NbrParty ++;
        // An ad shows on every second party: counts 2, 4 and 6 trigger it, while 1, 3 and 5 do
        // not.
        if (NbrParty % 2 == 0)
        {
            AdsManager.Instance.ShowAdsNormal();
        }
    }
    
    #region Methodes

    public void Next()
    {
        // NumLevelWin indexes MyLevels, so it must stay below MyLevels.Count after the increment;
        // for example, going from 0 to 1 reads MyLevels[1].
        this.NumLevelWin++;
        AddLevelPlay(NumLevelWin);
        InitGameLevel(MyLevels[NumLevelWin].Life, MyLevels[NumLevelWin].TimeGame, MyLevels[NumLevelWin].MaxGoal,MyLevels[NumLevelWin].LeftBar,MyLevels[NumLevelWin].RightBar);
        InitObstacleLevel(MyLevels[NumLevelWin].Needle, MyLevels[NumLevelWin].Wood, MyLevels[NumLevelWin].Mine, MyLevels[NumLevelWin].Rocket, MyLevels[NumLevelWin].Bird, MyLevels[NumLevelWin].TimeInstantiate);

        SceneManager.LoadScene(3);
    }

    public void InitGame()
    {
        GameManager.Instance.Init(Life, TimeGame, MaxGoal,LeftBar,RightBar);
    }

    public void InitObstacle()
    {
        ObstacleManager.Instance.Init(Needle, Wood, Mine, Rocket, Bird, TimeInstantiate);
    }

    public void SetStarLevel(int numStar)
    {
        NbrStarWin = numStar;
        // Needs an entry added by AddLevelPlay for the current NumLevelWin; List.Find returns null
        // when none matches.
        LevelPlay lvlplay = MylevelPlay.Find(p => p.Num == NumLevelWin);
        lvlplay.NbrStar = numStar;

    }

    public void InitGameLevel(int life,float time,int maxGoal,bool leftBar,bool rightBar)
    {
        Life = life;
        TimeGame = time;
        MaxGoal = maxGoal;
        LeftBar = leftBar;
        RightBar = rightBar;
    }

    public void InitObstacleLevel(bool needle,bool wood,bool mine,bool rocket,bool bird,float time)
    {
        Needle = needle;
        Wood = wood;
        Mine = mine;
        Rocket = rocket;
        Bird = bird;
        TimeInstantiate = time;
    }

    public void PlaySound(int index)
    {
        // The index must lie within Clips; the shared source holds one clip at a time, so a new
        // call cuts off the previous sound.
        MyAudio.clip = Clips[index];
        MyAudio.Play();
    }

    public void AddLevelPlay(int num)
    {
        LevelPlay lp = new LevelPlay();
        lp.Num = num;
        MylevelPlay.Add(lp);
    }

    public void RemoveLevelPlay()
    {
        MylevelPlay.Clear();
    }
    #endregion

}

[Serializable]
public class LevelPlay
{
    public int Num;
    public int NbrStar;
}
