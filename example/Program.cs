/*
 * Feeds lines of standard input to the engine as player actions and prints a report of the scene
 * after each one. Each line splits into a command and its rest: press and key hold a button for
 * one frame, axis sets an axis until it is changed, joystick adds a controller name, and wait runs
 * frames for the given seconds. The loop ends at the end of input or once the game quits.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The start: builds the scene, then reads commands from standard input and runs the game.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Engine.Load(Level.Build);
Console.WriteLine(Report());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
	string arg = words.Length > 1 ? words[1] : "";
	// The number is the last word of the rest: for "axis JoystickHorizontal1_1 -1" it is -1, and
	// for "wait 2.5" it is 2.5.
	bool number = float.TryParse(arg.Split(' ')[^1], out float value);
	switch (words.FirstOrDefault())
	{
		case "press":
		case "key":
			Input.Press(arg);
			Engine.Frame();
			break;
		case "axis" when number:
			Input.SetAxis(arg.Split(' ')[0], value);
			break;
		case "joystick":
			Input.joysticks.Add(arg);
			break;
		case "wait" when number:
			Engine.Run(value);
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			continue;
	}
	Console.WriteLine(Engine.quit ? "quit" : Report());
}

// One line of what a player would see and hear.
static string Report()
{
	// TitleScreen has no Image, so it is counted by whether it is active.
	string shown = string.Join(" ", new[] { "TitleScreen", "Instructions", "GoalText", "Pause", "Player1Wins", "Player2Wins" }.Where(n => n == "TitleScreen" ? Level.Get(n).activeInHierarchy : Level.Get(n).GetComponent<Image>().enabled));
	string players = string.Join(" | ", new[] { "1", "2" }.Select(n =>
	{
		GameObject p = Level.Get("Player" + n);
		bool visible = p.activeInHierarchy && p.GetComponent<SpriteRenderer>().enabled;
		return $"P{n} ({p.transform.position.x:0.00},{p.transform.position.y:0.00}) {(visible ? "shown" : "hidden")} gun {p.transform.FindChild("Guns").FindChild("Gun2").FindChild("WaterGun").localScale.y:0.00}";
	}));
	AudioSource[] sources = Level.Get("SoundsController").transform.GetComponents<AudioSource>();
	// Sources are matched to Level.Sounds by index, since Build adds one source per name in that
	// order.
	string sounds = string.Join(" ", Level.Sounds.Where((n, i) => sources[i].isPlaying));
	int drops = Engine.objects.Count(o => o.tag is "Bullet1" or "Bullet2");
	static float Water(string n) => Level.Get("FillArea" + n).transform.FindChild("WaterSprite").localScale.y;
	return $"{Engine.time:0.00}s | {shown} | {players} | water {Water("1"):0.00}/{Water("2"):0.00} | drops {drops} | cloud {Level.Get("Cloud").transform.position.x:0.00} | sounds {sounds}";
}
