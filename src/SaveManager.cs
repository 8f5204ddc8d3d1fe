/*
 * On first launch, sets the FirstTime flag and writes every level's current star value. On later
 * launches, loads each level's stars instead, which also refreshes the level's display and saves
 * it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    public static SaveManager Instance;
    public List<Level> MyLevels;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
        if(PlayerPrefs.GetInt("FirstTime", 0) == 1)
            Load();
        else
        {
            PlayerPrefs.SetInt("FirstTime", 1);
            Save();
        }
    }

    public void Save()
    {
        foreach (Level item in MyLevels)
        {
            item.Save();
        }
        PlayerPrefs.Save();
    }

    public void Load()
    {
        foreach (Level item in MyLevels)
        {
            item.Load();
        }
    }
}
