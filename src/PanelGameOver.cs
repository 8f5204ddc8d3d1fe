/*
 * Shows the game-over panel: Open hides the three stars, stores the star count and title, and
 * plays the animation. OpenStars then reveals the first NbrStar stars, half a second apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelGameOver : MonoBehaviour
{
    public Animation MyAnim;
    public Text Title;
    public Transform StarsParent;
    public int NbrStar;
    public void Open(int nbrStar,string title)
    {
        // The stars are reset so that a reopened panel starts empty before the new count is
        // revealed.
        StarsParent.GetChild(0).gameObject.SetActive(false);
        StarsParent.GetChild(1).gameObject.SetActive(false);
        StarsParent.GetChild(2).gameObject.SetActive(false);
        NbrStar = nbrStar;
        Title.text = title;
        MyAnim.Play();
        
    }
    public void OpenStars()
    {
        StartCoroutine(StarsMotion());
    }
    IEnumerator StarsMotion()
    {
        for(int i = 0; i < NbrStar; i++)
        {
            StarsParent.GetChild(i).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
      
    }
}
