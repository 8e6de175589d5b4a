/*
 * Checks spraying in rounds set up by Round, which rebuilds the scene and waits out the goal text,
 * so a second Round inside one test starts afresh. Tests steer through Stick, advance time in
 * frames of 0.02 s, and read drops, gun scale, sounds and positions through the Play helpers.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PlayerTests
{
	[Fact]
	public void SprayingFiresDropsAndTheRecoilFliesThePlayerUpToTopSpeed()
	{
		Round();
		Stick("1", 0, -1);
		Engine.Run(0.2f);
		Assert.True(Drops() > 0);
		Assert.True(Gun("Player1") < 1);
		Assert.True(Sounds("JetPack1"));
		Assert.True(Sounds("Wee"));
		Assert.True(At("Player1").y > 0.5f);
		Rigidbody2D body = Get("Player1").GetComponent<Rigidbody2D>();
		for (int i = 0; i < 20; i++)
		{
			Engine.Frame();
			Assert.True(body.velocity.magnitude < 25 + 2);
		}
		Stick("1", 0, 0);
		Engine.Frame();
		Assert.False(Sounds("JetPack1"));
		float gun = Gun("Player1");
		// A stick at half way must not fire: over 10 frames the gun's scale stays where it was.
		Stick("1", 0, 0.5f);
		Engine.Run(0.2f);
		Assert.Equal(gun, Gun("Player1"));
	}

	[Fact]
	public void DropsPushTheRivalCancelEachOtherFizzleOnTheFloorAndLastFourSeconds()
	{
		Round();
		// Facing each other, the first drops of the two players meet midway.
		Stick("1", 1, 0);
		Stick("2", -1, 0);
		Engine.Frame();
		GameObject[] first = Engine.objects.Where(o => o.tag is "Bullet1" or "Bullet2").ToArray();
		Stick("2", 0, 0);
		Engine.Run(0.26f);
		Assert.All(first, drop => Assert.False(drop));
		// Drops that reach the rival push it along their flight.
		Round();
		Put("Player2", -2, 0.5f);
		Stick("1", 1, 0);
		Engine.Run(0.12f);
		Assert.True(Get("Player2").GetComponent<Rigidbody2D>().velocity.x > 10);
		Assert.True(Sounds("Hit"));
		// A drop fired down fizzles on the floor.
		Round();
		Stick("1", 0, -1);
		Engine.Frame();
		GameObject down = Engine.objects.Find(o => o.tag == "Bullet1");
		Stick("1", 0, 1);
		Engine.Frame();
		GameObject up = Engine.objects.FindLast(o => o.tag == "Bullet1");
		Stick("1", 0, 0);
		Engine.Run(0.06f);
		Assert.True(down.GetComponent<ParticleSystem>().isPlaying);
		Assert.False(down.GetComponent<SpriteRenderer>().enabled);
		Engine.Run(0.5f);
		Assert.False(down);
		// The up drop has then lived 3 + 25 + 167 = 195 frames, or 3.9 s, and must still exist; 5
		// frames later, at 4.0 s, it is gone.
		Engine.Run(3.34f);
		Assert.True(up);
		Engine.Run(0.1f);
		Assert.False(up);
	}

	// Player 1 slides to the left wall and sprays up its 600 drops there.
	static void EmptyGun()
	{
		Stick("1", 1, 0);
		Engine.Run(1);
		Stick("1", 0, 1);
		Assert.True(Until(() => Sounds("UhOh"), 13));
		Engine.Run(1.5f);
		Assert.False(Sounds("UhOh"));
	}

	[Fact]
	public void AnEmptyGunSaysUhOhOnceAndTheStickWalks()
	{
		Round();
		EmptyGun();
		float x = At("Player1").x;
		Stick("1", 1, 0);
		Engine.Run(0.1f);
		// 0.1 s is 5 frames, over which the stick walks the player 0.9 units while it stays on the
		// floor at y 0.5.
		Assert.Equal(x + 0.9f, At("Player1").x, 2);
		Assert.Equal(0.5f, At("Player1").y, 2);
	}

	[Fact]
	public void WithAnXboxControllerTheTriggersWalk()
	{
		Title();
		Input.joysticks.Add("Microsoft Inc. Xbox 360 Wired Controller");
		Press("StartButton1");
		Engine.Run(2.52f);
		EmptyGun();
		float x = At("Player1").x;
		Stick("1", 1, 0);
		Engine.Run(0.1f);
		// With this controller name the stick alone no longer walks; the right trigger axis moves
		// the player 0.72 units in 2 frames.
		Assert.Equal(x, At("Player1").x, 2);
		Input.SetAxis("RightTriggerXBOX360", 1);
		Engine.Run(0.04f);
		Assert.Equal(x + 0.72f, At("Player1").x, 2);
	}
}
