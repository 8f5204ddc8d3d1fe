/*
 * Drives a projectile that waits two seconds, then flies horizontally away from whichever screen
 * side it spawned on. It dies five seconds later, when the game ends, or on its first collision of
 * any kind, and it deals damage only when it hits the Player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bird : MonoBehaviour {

    public float Force;

    public GameObject Fx;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(2.0f);

        Destroy(gameObject, 5);

        transform.GetComponent<AudioSource>().Play();

        // A screen x at or past Screen.width means it spawned beyond the right edge, so it is
        // pushed left and turned 180 degrees to face that way.
        if (Camera.main.WorldToScreenPoint(transform.position).x >= Screen.width)
        {
            transform.GetComponent<Rigidbody2D>().AddForce(Vector2.left * Force * Time.fixedDeltaTime);
            transform.rotation = Quaternion.Euler(0, 0, 180);
        }

        else
        {
            transform.GetComponent<Rigidbody2D>().AddForce(Vector2.right * Force * Time.fixedDeltaTime);
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    void Update()
    {
        if (GameManager.Instance.EndGame == true)
        {
            Destroy(gameObject);
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        SceneComunicator.Instance.PlaySound(2);

        Destroy(Instantiate(Fx, transform.position, Fx.transform.rotation), 2);

        Destroy(gameObject);
        if (collision.gameObject.tag == "Player")
        {
            GameManager.Instance.TakeDamage();
        }
    }
}
