/*
 * Moves a needle that waits two seconds, then slides horizontally away from its spawn side, and
 * expires after five more seconds or when the game ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Needle : MonoBehaviour {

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
        // Hits on anything but the Player are ignored; a Player hit plays clip 1, shows the effect
        // for two seconds and starts the player's ScaleDown animation before the needle is
        // removed.
        if (collision.gameObject.tag == "Player")
        {
            SceneComunicator.Instance.PlaySound(1);

            Destroy(Instantiate(Fx, transform.position, Fx.transform.rotation), 2);

            collision.gameObject.GetComponent<Animation>().Play("ScaleDown");
            Destroy(gameObject);
        }
    }
}
