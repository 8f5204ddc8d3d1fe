using UnityEngine;

/// <summary>
/// Removes its own object on the first frame in which the game has reached EndGame.
/// </summary>
public class DestroyEnd : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.EndGame)
            Destroy(this.gameObject);
    }
}
