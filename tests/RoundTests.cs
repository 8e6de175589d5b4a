/*
 * Checks the flow of screens and rounds: the title, the instructions, the goal text that holds
 * players back, pausing, reloading and quitting, winning by filling one's own container, and the
 * next round. Each test begins from Title or Round, which reload the one static scene, and presses
 * buttons with Press, which runs exactly one frame so that its effects can be checked right after.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RoundTests
{
	[Fact]
	public void StartShowsThePlayfieldAndThePlayersActAfterTheGoalText()
	{
		Title();
		Assert.False(Get("Game").activeInHierarchy);
		Assert.True(Sounds("TitleScreen"));
		Press("StartButton1");
		Assert.False(Get("TitleScreen").activeInHierarchy);
		Assert.True(Get("Game").activeInHierarchy);
		Assert.True(Shows("GoalText"));
		Assert.True(Sounds("BackgroundMusic"));
		Assert.False(Sounds("TitleScreen"));
		Stick("1", 0, 1);
		// 2.4 s is 120 frames with no drops yet; by 2.6 s the goal text is gone and spraying
		// works, so players start acting in between.
		Engine.Run(2.4f);
		Assert.Equal(0, Drops());
		Engine.Run(0.2f);
		Assert.False(Shows("GoalText"));
		Assert.True(Drops() > 0);
	}

	[Fact]
	public void SelectShowsTheInstructionsAndStartPlaysFromThere()
	{
		Title();
		Press("SelectButton2");
		Assert.True(Shows("Instructions"));
		Assert.False(Get("TitleScreen").activeInHierarchy);
		Press("StartButton2");
		Assert.False(Shows("Instructions"));
		Assert.True(Get("Game").activeInHierarchy);
	}

	[Fact]
	public void StartPausesAndResumes()
	{
		Round();
		Stick("1", 0, 1);
		Engine.Run(0.2f);
		Press("StartButton1");
		// With timeScale 0 each frame adds no fixed steps and no game time, so the drop holds
		// still until play resumes.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shows("Pause"));
		Assert.False(Sounds("BackgroundMusic"));
		GameObject drop = Engine.objects.Find(o => o.tag == "Bullet1");
		Vector3 at = drop.transform.position;
		Engine.Run(0.5f);
		Assert.Equal(at, drop.transform.position);
		Press("StartButton2");
		Assert.False(Shows("Pause"));
		Assert.True(Sounds("BackgroundMusic"));
		Engine.Frame();
		Assert.NotEqual(at, drop.transform.position);
	}

	[Fact]
	public void EscapeQuitsAndRReloadsTheTitle()
	{
		Round();
		Press("r");
		Assert.True(Get("TitleScreen").activeInHierarchy);
		Assert.False(Get("Game").activeInHierarchy);
		Press("escape");
		Assert.True(Engine.quit);
	}

	// Player 1 sprays its own container full.
	static void Win()
	{
		Stick("1", 0, 1);
		Assert.True(Until(() => Shows("Player1Wins")));
	}

	[Fact]
	public void OwnDropsFillTheContainerAndTheHundredthWins()
	{
		Round();
		// Player 2 sprays up into player 1's container.
		Put("Player2", -3, 0.5f);
		Stick("2", 0, 1);
		Engine.Run(1);
		Assert.Equal(0, Water("FillArea1"));
		Stick("2", 0, 0);
		Win();
		Assert.Equal(1, Water("FillArea1"), 3);
		Assert.True(Sounds("Victory1"));
		Assert.False(Sounds("Victory2"));
		Stick("2", 0, 1);
		float gun1 = Gun("Player1"), gun2 = Gun("Player2");
		Engine.Run(0.2f);
		Assert.Equal(gun1, Gun("Player1"));
		Assert.Equal(gun2, Gun("Player2"));
	}

	[Fact]
	public void StartAfterAVictoryPlaysTheNextRoundThenPauses()
	{
		Round();
		Win();
		Stick("1", 0, 0);
		Put("Player2", 0, 10);
		Press("StartButton1");
		Assert.False(Shows("Player1Wins"));
		Assert.Equal(0, Water("FillArea1"));
		Assert.Equal(At("RespawnPoint1"), At("Player1"));
		Assert.Equal(At("RespawnPoint2"), At("Player2"));
		Stick("1", 0, 1);
		Engine.Run(0.1f);
		Assert.True(Gun("Player1") < 1);
		Press("StartButton2");
		Assert.True(Shows("Pause"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AnObjectMovesAtItsSpeedInUnitsPerSecond()
	{
		Round();
		MovingObject cloud = Get("Cloud").GetComponent<MovingObject>();
		cloud.speedX = 2;
		cloud.speedY = -1;
		Vector3 start = At("Cloud");
		Engine.Run(1);
		// 1 s is 50 frames, and speeds are in units per second, so the cloud moves by exactly its
		// speeds.
		Assert.Equal(start.x + 2, At("Cloud").x, 3);
		Assert.Equal(start.y - 1, At("Cloud").y, 3);
	}
}
