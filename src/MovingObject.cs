using UnityEngine;

/// <summary>
/// Moves the object at a steady speed in units per second, so its speed does not depend on frame
/// rate.
/// </summary>
public class MovingObject : MonoBehaviour {
	
	// Define speed from the inspector
	public float speedX;
	public float speedY;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 position = transform.position;
		position.x += speedX * Time.deltaTime;
		position.y += speedY * Time.deltaTime;
		transform.position = position;
	}
}
