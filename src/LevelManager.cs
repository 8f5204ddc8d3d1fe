/*
 * Applies each recorded play result with stars to the matching level by index, then clears the
 * recorded results.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;
    public List<Level> MyLevels;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        foreach (var item in SceneComunicator.Instance.MylevelPlay)
        {
            if(item.NbrStar > 0)
            {
                MyLevels[item.Num].Win(item.NbrStar);
            }
        }
        SceneComunicator.Instance.RemoveLevelPlay();

    }

}
