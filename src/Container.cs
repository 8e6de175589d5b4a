using UnityEngine;

/// <summary>
/// A player's goal; only that player's own drops fill it, and reaching the limit declares that
/// player the winner.
/// </summary>
public class Container : MonoBehaviour {
	
	// used to determine the max amount of water for each container
	private int maxWaterLimit = 100;
	// the amount of water added to the container
	private int currentWater;
	// desactivates collision after container is full
	private bool isFinished;
	// Resource copy for WaterSprite
	private GameObject waterSprite;
	// reference to final size to restart container fill animation
	private Vector3 waterSpriteFinalScale;
	// Use for Victory
	private GameObject GameController;

	// Use this for initialization
	void Start () {
		// make a copy of the Resource WaterSprite
		waterSprite = transform.FindChild("WaterSprite").gameObject;
		
		// store the final local scale of waterSprite
		waterSpriteFinalScale = waterSprite.transform.localScale;
		// The final scale is kept so a reset can rebuild the fill; the water begins with zero
		// height.
		waterSprite.transform.localScale = new Vector3(waterSpriteFinalScale.x, 0, 0);
		GameController = GameObject.Find("GameController");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// Used when Bullet hits the container
	void OnTriggerEnter2D(Collider2D coll)
	{
		// Won't be triggered if game is finished
		if (isFinished == false)
		{
			// increments container's water count and makes container fill up
			if((coll.gameObject.tag == "Bullet1") && (gameObject.tag == "Container1"))
			{
				currentWater++;
				UpdateWater();
				if (currentWater >= maxWaterLimit)
				{
					Win(gameObject.tag);
				}
			}
			if((coll.gameObject.tag == "Bullet2") && (gameObject.tag == "Container2"))
			{
				currentWater++;
				UpdateWater();
				if (currentWater >= maxWaterLimit)
				{
					Win(gameObject.tag);
				}
			}
		}
	}
	
	// Calls an animation of water sprite to fill the container  
	void UpdateWater()
	{
		// The x scale stays fixed at its final width, so this is finalWidth / 100 × drops; with
		// width 2 and 50 drops the height is 1.
		float fillWaterRate = waterSprite.transform.localScale.x / maxWaterLimit * currentWater;
		waterSprite.transform.localScale = new Vector3(waterSpriteFinalScale.x, fillWaterRate, 0);
	}
	
	// When container is full
	void Win(string container)
	{
		isFinished = true;
		if (container == "Container1")
		{
			// GameController compares the winner to the string "1"; any other value counts as
			// player 2.
			GameController.SendMessage("ShowVictory", "1");
		}
		else
		{
			GameController.SendMessage("ShowVictory", "2");
		}
	}

	// Used to reset
	void Emptify()
	{
		// Called by name from GameController.ResetScene before the next round.
		currentWater = 0;
		UpdateWater();
		isFinished = false;
	}

}
