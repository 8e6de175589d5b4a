using UnityEngine;

/// <summary>
/// Any player touching a spike dies, whatever the rival's side.
/// </summary>
public class Spike : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Called when Spike hits the player
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Player1" || coll.gameObject.tag == "Player2")
		{
			// The player's KillCharacter ignores repeat hits until it respawns.
			coll.gameObject.SendMessage("KillCharacter");
		}
    }          

}
