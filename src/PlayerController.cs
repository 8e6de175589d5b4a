using UnityEngine;

/// <summary>
/// Handles one player's aiming, spraying, recoil flight, gun water, ground movement while empty,
/// death and respawn.
/// </summary>
public class PlayerController : MonoBehaviour {

	/// <summary>
	/// Must be "1" or "2"; it picks the input axes, the drop prefab and the jetpack sound.
	/// </summary>
	public string playerNumber;
	// can be: Xbox360 wired;PS3 wireless;none
	private string joypad;

	// Used to controll the rotation of the guns
	private GameObject playerGun;
	private Vector3 playerGunStartPosition;
	private float deadzone = 0.9f;
	private float angle = 95f;

	// used for causing an illusion of button trigger axis, because it is unpressed, when starting the game with XBOX360 controller
	private bool isLeftTriggerPressedOnce;
	private bool isRightTriggerPressedOnce;

	// considering radius around the player to check if the player is grounded
	private float groundRadius = 0.2f;

	// Speed of moving the player
	private float horizontalSpeed = 9f;

	// A 2D Rigidbody
	private Rigidbody2D body;

	// Force caused by shooting bullets
	private float backForcePowerStart = 6.5f;
	private float backForcePower;
	private float backForceMax = 350;

	// is the character grounded
	private bool isGrounded;
	private bool isGroundedForced;

	// The transform at the player's feet which marks the position used to perform the ground check.
	private Transform groundCheck;

	// Specifies the layer(s) containing collider that designate floor
	public LayerMask groundLayerMask;

	private bool isStopped = false;
	private float maxMagnitude = 30f;
	private SpriteRenderer sr;
	private BoxCollider2D playerCollider;
	private SoundsController soundsController;
	private float bulletLifetime = 4.0f;
	// shoot counter
	private int shootCurrent;
	// amount of shoots before recharging
	private int shootMax = 600;
	// Water gun amount
	private Transform waterSprite;
	private float topSpeed = 25f;
	// Uh oh sound has been played when magazine is empty
	private bool isUhOhSoundPlayed;
	// Activation/Deactivation
	private bool canAct = false;

	void Awake()
    {
        // This limits frame rate only; physics and shooting run in FixedUpdate, so the fire rate
        // follows the fixed timestep.
        Application.targetFrameRate = 300;      
    }

	// Use this for initialization
	void Start () {
		// detects the connected controller
		joypad = DetectController();

		// gets reference to the game object playerGun
		playerGun = transform.FindChild("Guns").gameObject;
		// This world-space position is passed to Aim, which replaces it before it is used.
		playerGunStartPosition = playerGun.transform.position;

		// gets a reference to the RigidBody attached to player
		body = GetComponent<Rigidbody2D>();
		body.freezeRotation = true;

		// gets a reference to the GroundChecker at player's feet
		groundCheck = transform.FindChild("GroundCheck");

		// references needed for blinking and blocking of controls when player is dead
		sr = GetComponent<SpriteRenderer>();

		soundsController = GameObject.Find("SoundsController").GetComponent<SoundsController>();

		// receives reference to gun water game object
		waterSprite = transform.FindChild("Guns").FindChild("Gun2").FindChild("WaterGun");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("r"))
			{Application.LoadLevel(Application.loadedLevel);
		}
	}

	// Executes when canAct is true and player is not frozen
	void FixedUpdate()
	{
		// Aiming and shooting both come from Aim, so a deactivated or dead player can neither fly
		// nor fire.
		if (canAct && (isStopped == false))
		{
			Aim(playerGun,playerGunStartPosition,"JoystickHorizontal1_" + playerNumber,"JoystickVertical1_" + playerNumber);
			if (body.velocity.magnitude>topSpeed)
			{
				// Speed is clamped to 25; a velocity of (30, 40), magnitude 50, becomes (15, 20).
				body.velocity = body.velocity.normalized * topSpeed;
			}
		}
	}

	// Calls when player is able to act
	void ActivatePlayer()
	{
		canAct =true;
		shootCurrent = 0;
		UpdateWater();
	}

	// Calls when player is not able to act
	void DeactivatePlayer()
	{
		canAct =false;
	}

	// Moves the player 
	void Move() 
	{
		float horizontalInput = 0;

		// check for XBOX 360, to triggers
		if (joypad == "XBOX360")
		{
			float leftTriggerValue = Input.GetAxis("LeftTriggerXBOX360");
			float rightTriggerValue = Input.GetAxis("RightTriggerXBOX360");

			// Causes an illusion of button trigger axis, because it is unpressed, when starting the game with XBOX360 controller
			if (leftTriggerValue != 0)
			{
				isLeftTriggerPressedOnce = true;
			}
			if (rightTriggerValue != 0)
			{
				isRightTriggerPressedOnce = true;
			}
			if ((isLeftTriggerPressedOnce == false) && (isRightTriggerPressedOnce == true))
			{
				// A trigger never pressed yet is forced to its resting value of -1.
				leftTriggerValue = -1;
			}
			if ((isRightTriggerPressedOnce == false) && (isLeftTriggerPressedOnce == true))
			{
				rightTriggerValue = -1;
			}

			// Right trigger moves right and left trigger moves left; with both at rest (-1) the
			// input is 0.
			horizontalInput = -(leftTriggerValue-rightTriggerValue);
		}
		else // assuming now that PS3 is used
		{
			horizontalInput = Input.GetAxis("JoystickHorizontal1_" + playerNumber);  
		}

		//initiates the movement
		horizontalInput = horizontalInput * horizontalSpeed * Time.deltaTime;

		// Moves the player
		transform.position = new Vector3(transform.position.x + horizontalInput, transform.position.y, transform.position.z);

	}

	void Aim(GameObject gun, Vector3 gunStartPosition, string horizontalAxis, string verticalAxis)
	{
		float aimHorizontal = Input.GetAxis(horizontalAxis);
		float aimVertical = Input.GetAxis(verticalAxis);

		

		Vector3 rightAnalogRotation = new Vector3(aimHorizontal,aimVertical,0);
		// Stick input only counts beyond a magnitude of 0.9, so the stick must be pushed near its
		// edge to spray.
		if(rightAnalogRotation.magnitude > deadzone)
		{
			// The gun sits 0.3 units on the side opposite the stick, so the spray points away from
			// the gun.
			gunStartPosition = new Vector3(transform.position.x - aimHorizontal*0.3f,transform.position.y - aimVertical*0.3f,0);
			gun.transform.position = gunStartPosition;
			angle = Mathf.Atan2 (aimHorizontal,aimVertical) * Mathf.Rad2Deg;
			Quaternion startBulletRotation = Quaternion.Euler (0,0,-angle);
			
			// A factor of deltaTime × 1000 saturates the Slerp, so the gun snaps straight to the
			// target rotation.
			gun.transform.rotation = Quaternion.Slerp (gun.transform.rotation,startBulletRotation,Time.deltaTime*1000f);

			if(shootCurrent < shootMax)
			{
				Shoot(gun, startBulletRotation,aimHorizontal,aimVertical);
				shootCurrent ++;
			}
			else
			{
				if (isUhOhSoundPlayed == false)
				{
					isUhOhSoundPlayed = true;
					soundsController.PlayUhOhSound();
				}

				// With an empty gun the stick walks the player instead, but only while on the
				// ground, by overlap test or floor contact.
				bool isGrounded = IsGrounded();
				
				if (isGroundedForced == true)
				{
					isGrounded = true;
				}

				if (isGrounded == true)
				{
					Move();
				}
			}
		}
		else if (rightAnalogRotation.magnitude == 0)
		{
			backForcePower = backForcePowerStart;
			if (playerNumber == "1")
			{
				soundsController.StopJetPackSound1();
			}
			if (playerNumber == "2")
			{
				soundsController.StopJetPackSound2();
			}
		}
	}

	void Shoot(GameObject gun, Quaternion startBulletRotation, float horizontalInput, float verticalInput)
	{
		//velocity of wire flight
		Vector3 shootSpeed = new Vector3(horizontalInput*20,verticalInput*30,0);

		// Force from shooting
		Vector3 shootPower = new Vector3(-horizontalInput*8,-verticalInput*10,0);

		// fire!
		GameObject instance = Instantiate(Resources.Load("Prefabs/Bullet_" + playerNumber), gun.transform.position, startBulletRotation) as GameObject;
		// Random sizes make the spray look uneven; this has no effect on how drops play.
		instance.transform.localScale = new Vector3((1.5f+Random.Range(-1f,1f)),5+Random.Range(-2f,2f),1);
		instance.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(shootSpeed);

		// A drop that hits nothing is removed after 4 s.
		Destroy(instance,bulletLifetime);

		if (body.velocity.magnitude < maxMagnitude)
		{
			// The recoil pushes opposite to the aim and only while speed is below 30.
			body.AddForce(shootPower * backForcePower * Time.deltaTime);
		}
		if (backForcePower < backForceMax)
		{
			// The power doubles with each shot while under 350: 6.5, 13, 26, 52, 104, 208, 416,
			// then it stops growing.
			backForcePower += backForcePower;
		}
		else
		{
			soundsController.PlayWeeSound();
		}

		if (playerNumber == "1")
		{
			soundsController.PlayJetPackSound1();
		}
		if (playerNumber == "2")
		{
			soundsController.PlayJetPackSound2();
		}

		UpdateWater();
	}

	// Visualizes water sprite on the water gun
	void UpdateWater()
	{
		// With shootMax 600 and 300 shots fired, a full x scale of 1 gives a height of 0.5.
		float magazineRate = 1 - waterSprite.localScale.x / shootMax * shootCurrent;
		waterSprite.localScale = new Vector3(1, magazineRate, 1);
	} 
	
	// detects supported controllers
	// use 'cat /proc/bus/input/devices' to show plugged input devices in linux
	string DetectController()
	{
		
		string[] names = Input.GetJoystickNames();
		foreach (string name in names)
		{
			if (name == "Sony PLAYSTATION(R)3 Controller")
			   {
			   return("PS3");
			   }
			if (name == "Microsoft Inc. Xbox 360 Wired Controller")
			   {
			   return("XBOX360");
			   }
		}

		// An empty result means no known controller was found, and Move then reads the stick axis.
		return(string.Empty);
	}

	
	// checks whether the player is grounded with help of casting Overlap
	bool IsGrounded()
	{
		return Physics2D.OverlapCircle(groundCheck.position, groundRadius, groundLayerMask);
	}
	
	// The player is not grounded when leaving the floor
	void OnCollisionExit2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Floor")
			isGroundedForced = false;
	}
	
	// The player is grounded when colliding with floor
	void OnCollisionStay2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Floor")
			isGroundedForced = true;

	}

	// Called when player enters water container
	void KillCharacter()
	{
		// isStopped stops a second hit during the 1 s death delay from playing the sound again and
		// scheduling another Respawn.
		if (isStopped == false)
		{
			StopPlayer();
			// Hide player
			sr.enabled = false;
			// Play death sound
			soundsController.PlayDeathSound();
			// Respawn player after X seconds
			Invoke("Respawn", 1.0f);
		}
	}

	// Called when player dies, leaves the scene or the game is reset
	void Respawn()
	{
		// Respawn player
		if (gameObject.tag == "Player1")
	 	{
			transform.position = GameObject.Find("RespawnPoint1").transform.position;
		}
		if (gameObject.tag == "Player2")
		{
			transform.position = GameObject.Find("RespawnPoint2").transform.position;
		}
			// Show player
			sr.enabled = true;
			// Restart player
			RestartPlayer();
	}
	
	/// <summary>
	/// Sent by name from RechargeArea when a player enters their own zone.
	/// </summary>
	void Refill()
	{
		soundsController.PlayRefillSound();
		shootCurrent = 0;
		isUhOhSoundPlayed = false;
		UpdateWater();
	}
	
	// Used when player Respawns or RechargeArea resets
	void RestartPlayer()
	{
		// Allow movement
		isStopped = false;
	}

	
	// Used to freeze player
	void StopPlayer()
	{
		isStopped = true;
	}
}
