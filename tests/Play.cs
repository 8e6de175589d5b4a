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
	public static void Title()
	{
		Engine.Load(Level.Build);
		Engine.Frame();
	}

	// From the title screen to a round in which both players can act.
	public static void Round()
	{
		Title();
		Press("StartButton1");
		Engine.Run(2.5f);
	}

	public static void Press(string name)
	{
		Input.Press(name);
		Engine.Frame();
	}

	public static GameObject Get(string name) => Level.Get(name);
	public static Vector3 At(string name) => Get(name).transform.position;
	public static bool Shows(string image) => Get(image).GetComponent<Image>().enabled;
	public static bool Sounds(string sound) => Get("SoundsController").transform.GetComponents<AudioSource>()[System.Array.IndexOf(Level.Sounds, sound)].isPlaying;
	public static int Drops() => Engine.objects.Count(o => o.tag is "Bullet1" or "Bullet2");
	public static float Gun(string player) => Get(player).transform.FindChild("Guns").FindChild("Gun2").FindChild("WaterGun").localScale.y;
	public static float Water(string container) => Get(container).transform.FindChild("WaterSprite").localScale.y;
}
