using UnityEngine;

/// <summary>
/// A fired water drop; it pushes the rival player, cancels rival drops and fizzles out on floor
/// contact.
/// </summary>
public class Bullet : MonoBehaviour {

	private SpriteRenderer sr;
	private Rigidbody2D body;
	private CircleCollider2D bulletCollider;
	private bool move = true;
	private Vector3 killPosition;
	private SoundsController soundsController;
	// Use this for initialization
    void Start () {
		sr = GetComponent<SpriteRenderer>();
		body = GetComponent<Rigidbody2D>();
		bulletCollider = GetComponent<CircleCollider2D>();
		soundsController = GameObject.Find("SoundsController").GetComponent<SoundsController>();
    }
	
	// Update is called once per frame
	void Update () {
		if (move == false)
		{
			// Once the drop has hit the floor it is pinned here so the particle burst stays put
			// until the object is destroyed.
			transform.position = killPosition;
		}
	}
			
	// Called when Bullet collides with something
	void OnTriggerEnter2D(Collider2D coll)
	{
		// In case of colliding with another player
		if ((coll.gameObject.tag == "Player1") && (gameObject.tag == "Bullet2"))
		{
			PushPlayer(coll.gameObject);
			KillBullet();
		}
		if ((coll.gameObject.tag == "Player2") && (gameObject.tag == "Bullet1"))
		{
			PushPlayer(coll.gameObject);
			KillBullet();
		}
		// Both drops of a colliding pair run this, so each one destroys the other and itself; a
		// second Destroy on the same object is harmless.
		if (((coll.gameObject.tag == "Bullet1") && (gameObject.tag == "Bullet2")) || ((coll.gameObject.tag == "Bullet2") && (gameObject.tag == "Bullet1")))
		{
			Destroy(coll.gameObject);
			KillBullet();
		}
	}
	
	void OnTriggerStay2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Floor")
		{
			MakeBulletDisapper();
		}
	}

	// Animation when hitting the floor
	void MakeBulletDisapper()
	{
		// The sprite check stops the floor effect from running before Start has cached the
		// components.
		if(sr)
		{
			GetComponent<ParticleSystem>().Play();
			sr.enabled = false;
			bulletCollider.enabled = false;
			// Hiding the sprite and disabling the collider mean no further pushes or fills come
			// from this drop while its particles play.
			move = false;
			killPosition = gameObject.transform.position;
		}		
		// The 0.5 s delay lets the particle burst finish before the object is removed.
		Invoke("KillBullet", 0.5f);
	}
	
	// Pushes the player according to the movement of the Bullet
	void PushPlayer(GameObject player)
	{
		Rigidbody2D playerBody = player.GetComponent<Rigidbody2D>();
		if ((playerBody) && (body))
		{
			// The push scales the drop's velocity by 70; a drop moving at (20, 0) adds a force of
			// (1400, 0).
			playerBody.AddForce(body.velocity*70);
			soundsController.PlayHitSound();
		}
	}
	
	void KillBullet()
	{
		Destroy(gameObject);
	}
}
