using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static scene: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scene as a player would: buttons, keys, sticks and waiting.
/// </summary>
public static class Play
{
	public static void Title() => Engine.Load(Level.Build);

	// From the title screen to a round in which both players can act.
	public static void Round()
	{
		Title();
		Press("StartButton1");
		// One step with the sticks at rest sets the recoil's starting power.
		Engine.Run(2.52f);
	}

	public static void Press(string name)
	{
		Input.Press(name);
		Engine.Frame();
	}

	public static void Stick(string player, float horizontal, float vertical)
	{
		Input.SetAxis("JoystickHorizontal1_" + player, horizontal);
		Input.SetAxis("JoystickVertical1_" + player, vertical);
	}

	// Runs frames until the condition holds, for at most the given seconds.
	public static bool Until(System.Func<bool> condition, float seconds = 3)
	{
		for (int i = 0; i < seconds / Engine.Step && !condition(); i++)
			Engine.Frame();
		return condition();
	}

	public static GameObject Get(string name) => Level.Get(name);
	public static Vector3 At(string name) => Get(name).transform.position;
	public static void Put(string name, float x, float y) => Get(name).transform.position = new Vector3(x, y, 0);
	public static bool Hidden(string player) => !Get(player).GetComponent<SpriteRenderer>().enabled;
	public static bool Shows(string image) => Get(image).GetComponent<Image>().enabled;
	public static bool Sounds(string sound) => Get("SoundsController").transform.GetComponents<AudioSource>()[System.Array.IndexOf(Level.Sounds, sound)].isPlaying;
	public static int Drops() => Engine.objects.Count(o => o.tag is "Bullet1" or "Bullet2");
	public static float Gun(string player) => Get(player).transform.FindChild("Guns").FindChild("Gun2").FindChild("WaterGun").localScale.y;
	public static float Water(string container) => Get(container).transform.FindChild("WaterSprite").localScale.y;
}
