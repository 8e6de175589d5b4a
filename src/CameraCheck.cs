using UnityEngine;

/// <summary>
/// A trigger that bounds the play area; a player leaving it is sent back to their spawn point.
/// </summary>
public class CameraCheck : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// Called when players leave the scene
	void OnTriggerExit2D(Collider2D coll)
	{
		if ((coll.gameObject.tag == "Player1") || (coll.gameObject.tag == "Player2"))
		{
			// Players take this by name through SendMessage, so the PlayerController must keep a
			// method called Respawn.
			coll.gameObject.SendMessage("Respawn");
		}
	}

}
