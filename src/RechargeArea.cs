/*
 * Marks a zone that belongs to one player, chosen by playerNumber. When that player enters, it
 * plays the splash and refill sounds and sends Refill to refill their gun. When the other player
 * enters, it sends KillCharacter. When the owner leaves, it stops the refill sound.
 */
using UnityEngine;

public class RechargeArea : MonoBehaviour {

	public string playerNumber;
	private SoundsController soundsController;
	
	// Use this for initialization
	void Start () {
		soundsController = GameObject.Find("SoundsController").GetComponent<SoundsController>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		//Refils player's gun
		if ((playerNumber == "1") && (coll.gameObject.tag == "Player1"))
		{
			soundsController.PlaySplashSound();
			// Refill in the player also calls PlayRefillSound, so the sound gets a fresh random
			// pitch and restarts once more on the same entry.
			soundsController.PlayRefillSound();
			coll.gameObject.SendMessage("Refill");
		}
		else if ((playerNumber == "2") && (coll.gameObject.tag == "Player2"))
		{
			soundsController.PlaySplashSound();
			soundsController.PlayRefillSound();
			coll.gameObject.SendMessage("Refill");
		}

		// Kills player
		if ((playerNumber == "2") && (coll.gameObject.tag == "Player1"))
		{
			soundsController.PlaySplashSound();
			coll.gameObject.SendMessage("KillCharacter");
		}
		else if ((playerNumber == "1") && (coll.gameObject.tag == "Player2"))
		{
			soundsController.PlaySplashSound();
			coll.gameObject.SendMessage("KillCharacter");
		}
	}

	void OnTriggerExit2D(Collider2D coll)
	{
		// Stops the refill sound as the player leaves
		if ((playerNumber == "1") && (coll.gameObject.tag == "Player1"))
		{
			soundsController.StopRefillSound();
		}
		else if ((playerNumber == "2") && (coll.gameObject.tag == "Player2"))
		{
			soundsController.StopRefillSound();
		}
	}

}
