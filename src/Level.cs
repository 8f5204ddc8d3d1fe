/*
 * Represents one level button on the level-select screen. It holds that level's star record and
 * the game and obstacle settings to play it with. NbrStars is -1 while the level is locked, 0 when
 * it is unlocked but not yet won, and higher for stars earned. SetLevel shows this state and saves
 * it to PlayerPrefs under the level number. Win keeps the best result and unlocks the next level.
 * LoadLevel passes the settings to SceneComunicator and opens the game scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Level : MonoBehaviour
{

    public int NbrStars = -1;
    public Transform Stars;
    public Text LevelNumTxt;
    public GameObject LockedImg;
    public int LevelName, NextLevel;

    [Header("Game Params")]
    #region Game Params
    public bool LeftBar;
    public bool RightBar;
    public int Life;
    public int MaxGoal;
    public float TimeGame;
    #endregion
    #region Obstacles Params
    [Header("Obstacles Params")]
    public bool Needle;
    public bool Wood;
    public bool Mine;
    public bool Rocket;
    public bool Bird;

    public float TimeInstantiate;
    #endregion
    public void SetLevel()
    {
        if(NbrStars > 0)
        {
            Stars.gameObject.SetActive(true);
            // Lights the inner image of each earned star, so 2 stars light children 0 and 1.
            for (int i = 0; i < NbrStars; i++)
            {
                Stars.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
            }
            
            LockedImg.SetActive(false);
            // A zero-duration fade makes the level number fully opaque at once.
            LevelNumTxt.DOFade(1,0);
        }
        if(NbrStars == 0)
        {
            Stars.gameObject.SetActive(true);
            LockedImg.SetActive(false);
            LevelNumTxt.DOFade(1,0);
        }
        Save();
    }

    public void Save()
    {
        PlayerPrefs.SetInt(LevelName.ToString(), NbrStars);
    }

    public void Load()
    {
        NbrStars = PlayerPrefs.GetInt(LevelName.ToString(), -1);
        SetLevel();
    }

    public void Win(int nbrStar)
    {
        // A lower result never replaces a better saved one.
        if(nbrStar > NbrStars)
            NbrStars = nbrStar;
        SetLevel();
        // An index above 11 means there is no next level to unlock.
        if (NextLevel > 11)
            return;
        // The next level is unlocked only if it is still locked, so its earned stars are not reset
        // to zero.
        if (LevelManager.Instance.MyLevels[NextLevel].NbrStars == -1)
        {
            LevelManager.Instance.MyLevels[NextLevel].NbrStars = 0;
            LevelManager.Instance.MyLevels[NextLevel].SetLevel();
        }
            
    }

    public void LoadLevel()
    {
        SceneComunicator.Instance.InitGameLevel(Life, TimeGame, MaxGoal, LeftBar, RightBar);
        SceneComunicator.Instance.InitObstacleLevel(Needle, Wood, Mine, Rocket, Bird, TimeInstantiate);
        // LevelName counts from 1, and the stored index counts from 0.
        SceneComunicator.Instance.NumLevelWin = LevelName - 1;
        SceneComunicator.Instance.AddLevelPlay(LevelName - 1);
        SceneManager.LoadScene(3);
    }
}
