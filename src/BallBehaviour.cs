/*
 * Reports a ball's game events to the GameManager singleton and plays effects when it hits a bar.
 */
using UnityEngine;

public class BallBehaviour : MonoBehaviour
{
    public Transform DownLose;
    public GameObject Fx;
   

    private void Start()
    {
        // Turns on the child at GameManager's trail index, so that index must be within the ball's
        // child count.
        transform.GetChild(GameManager.Instance.IndexTrailBall).gameObject.SetActive(true);
    }
    private void Update()
    {
        // Checked every frame, so TakeDamage is called on each frame the ball stays below the
        // marker.
        if (transform.position.y < DownLose.position.y)
        {
            GameManager.Instance.TakeDamage();
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag=="Goal")
        {
            GameManager.Instance.Goal();
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Bar")
        {
            SceneComunicator.Instance.PlaySound(3);
            // The spawned effect is destroyed after two seconds.
            Destroy(Instantiate(Fx, transform.position, Fx.transform.rotation), 2f);
        }
    }

}
