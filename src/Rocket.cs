/*
 * Launches a projectile sideways after a two-second delay, toward the side of the screen opposite
 * its spawn point, and destroys it five seconds later. It removes itself when the game ends. On
 * hitting the Player it spawns an effect and calls GameManager damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rocket : MonoBehaviour
{
    public float Force;
    public GameObject Fx;
    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(2);
        Destroy(gameObject, 5);
        // A spawn at or beyond the right screen edge flies left and is turned to face left.
        if (Camera.main.WorldToScreenPoint(transform.position).x >= Screen.width)
        {
            transform.GetComponent<Rigidbody2D>().AddForce(Vector2.left * Force * Time.fixedDeltaTime);
            transform.rotation = Quaternion.Euler(0, 0, 90);
        }
        else
        {
			transform.GetComponent<Rigidbody2D>().AddForce(Vector2.right * Force * Time.fixedDeltaTime);
            transform.rotation = Quaternion.Euler(0, 0, -90);
        }

    }
    void Update()
    {
        if(GameManager.Instance.EndGame)
        {
            Destroy(gameObject);
        }
    }
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Destroy(Instantiate(Fx, transform.position, Fx.transform.rotation), 2);
            GameManager.Instance.TakeDamage();
            Destroy(gameObject);
        }
    }

}
