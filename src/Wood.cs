/*
 * Works as a sideways projectile: after two seconds it is pushed toward the screen side opposite
 * its spawn and destroyed five seconds later, and it vanishes at game end. Hitting the Player
 * plays sound 0 and spawns an effect and debris, each removed after a delay. No damage call is
 * made.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wood : MonoBehaviour
{
    public float Force;
    public GameObject MiniWood;
    public GameObject Fx;
    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(2);
        Destroy(gameObject, 5);
        if (Camera.main.WorldToScreenPoint(transform.position).x >= Screen.width)
        {
            transform.GetComponent<Rigidbody2D>().AddForce(Vector2.left * Force * Time.fixedDeltaTime);
        }
        else
        {
            transform.GetComponent<Rigidbody2D>().AddForce(Vector2.right * Force * Time.fixedDeltaTime);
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
            SceneComunicator.Instance.PlaySound(0);
            Destroy(Instantiate(Fx, transform.position, Fx.transform.rotation),2);
            Destroy(Instantiate(MiniWood, transform.position, Quaternion.identity), 5);
            Destroy(gameObject);
        }
    }

}
