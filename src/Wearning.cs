/*
 * Removes its object as soon as the GameManager reports that the game has ended.
 */
using UnityEngine;

public class Wearning : MonoBehaviour {
	void Update () {
		if(GameManager.Instance.EndGame)
		{
			Destroy(gameObject);
		}
	}
}
