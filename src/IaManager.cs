/*
 * Copies the stored difficulty into the AI's hard flag at start; Restart reloads scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IaManager : MonoBehaviour
{
    public LineRendererAI MyAI;

    void Start()
    {
        if(SceneComunicator.Instance.IsHard)
            MyAI.hard = true;
        else
            MyAI.hard = false;
    }

    public void Restart()
    {
        SceneManager.LoadScene(2);
    }
}
