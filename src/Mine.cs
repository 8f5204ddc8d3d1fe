/*
 * Moves a mine that, after a two-second wait, drifts horizontally away from its spawn side and
 * expires five seconds later or when the game ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mine : MonoBehaviour {

    public float Force;

    public GameObject Fx;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(2.0f);

        Destroy(gameObject, 5);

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
        if (GameManager.Instance.EndGame == true)
        {
            Destroy(gameObject);
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        // Only a Player hit counts: it shows the effect for two seconds, plays BlackColor on both
        // the player and the GameManager background, and removes the mine, while other collisions
        // leave it flying.
        if (collision.gameObject.tag == "Player")
        {
            Destroy(Instantiate(Fx, transform.position, Fx.transform.rotation), 2);

            collision.gameObject.GetComponent<Animation>().Play("BlackColor");
            GameManager.Instance.BackGround.Play("BlackColor");
            Destroy(gameObject);
        }
    }
}
