using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the game's scene, built in code in place of the engine's scene file. Nothing
/// here draws; the sprites and images are blank placeholders.
/// </summary>
public static class Level
{
	public const int FloorLayer = 8;
	// By their index in SoundsController's list.
	public static readonly string[] Sounds = { "BackgroundMusic", "Victory1", "Victory2", "JetPack1", "JetPack2", "Refill", "Hit", "Wee", "Death", "UhOh", "Splash", "TitleScreen" };

	public static GameObject Get(string name) => Engine.objects.Find(o => o.name == name);

	static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	static T Box<T>(GameObject o, float width, float height, bool trigger) where T : Component, new()
	{
		o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		o.GetComponent<BoxCollider2D>().isTrigger = trigger;
		return o.AddComponent<T>();
	}

	public static void Build()
	{
		Make("GameController", 0, 0).AddComponent<GameController>();
		GameObject sounds = Make("SoundsController", 0, 0);
		foreach (string sound in Sounds)
		{
			AudioSource source = sounds.AddComponent<AudioSource>();
			source.length = sound is "BackgroundMusic" or "TitleScreen" or "JetPack1" or "JetPack2" or "Refill" ? 0 : 1;
			source.playOnAwake = sound == "TitleScreen";
		}
		sounds.AddComponent<SoundsController>();
		Make("TitleScreen", 0, 0);
		foreach (string screen in new[] { "Player1Wins", "Player2Wins", "Instructions", "Pause", "GoalText" })
			Make(screen, 0, 0).AddComponent<Image>();

		// The playfield: the floor's top is at y 0, player 1 on the left and player 2 on the right.
		GameObject game = Make("Game", 0, 0);
		Box<SpriteRenderer>(Make("Floor", 0, -1, game, "Floor"), 40, 2, false).gameObject.layer = FloorLayer;
		foreach (string n in new[] { "1", "2" })
		{
			float side = n == "1" ? -1 : 1;
			// A wall at each end stops a player sliding on the floor.
			Box<SpriteRenderer>(Make("Wall" + n, 12.5f * side, 10, game), 1, 30, false);
			Make("RespawnPoint" + n, 4 * side, 0.5f, game);
			GameObject player = Make("Player" + n, 4 * side, 0.5f, game, "Player" + n);
			PlayerController controller = Box<PlayerController>(player, 1, 1, false);
			controller.playerNumber = n;
			controller.groundLayerMask = 1 << FloorLayer;
			player.AddComponent<Rigidbody2D>();
			player.AddComponent<SpriteRenderer>();
			Make("WaterGun", 4 * side, 0.5f, Make("Gun2", 4 * side, 0.5f, Make("Guns", 4 * side, 0.5f, player)));
			Make("GroundCheck", 4 * side, 0, player);
			// Straight above the player, so that spraying up fills it.
			GameObject fill = Make("FillArea" + n, 4 * side, 6, game, "Container" + n);
			Box<Container>(fill, 2, 2, true);
			Make("WaterSprite", 4 * side, 5, fill);
			Box<RechargeArea>(Make("RechargeArea" + n, 9 * side, 0.5f, game), 2, 1, true).playerNumber = n;

			GameObject bullet = Make("Bullet_" + n, 0, 0, null, "Bullet" + n);
			bullet.AddComponent<Bullet>();
			bullet.AddComponent<SpriteRenderer>();
			bullet.AddComponent<Rigidbody2D>();
			CircleCollider2D circle = bullet.AddComponent<CircleCollider2D>();
			circle.radius = 0.1f;
			circle.isTrigger = true;
			bullet.AddComponent<ParticleSystem>();
			Resources.Register("Prefabs/Bullet_" + n, bullet);
		}
		Box<Spike>(Make("Spike", 0, 0.5f, game), 1, 1, true);
		Box<CameraCheck>(Make("CameraCheck", 0, 10, game), 30, 30, true);
		Make("Cloud", 0, 15, game).AddComponent<MovingObject>().speedX = 1;
	}
}
