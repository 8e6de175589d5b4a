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
		Input.SetAxis("JoystickVertical1_1", 1);
		Engine.Run(2.4f);
		Assert.Equal(0, Drops());
		Engine.Run(0.2f);
		Assert.False(Shows("GoalText"));
		Assert.True(Drops() > 0);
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
		Assert.Equal(start.x + 2, At("Cloud").x, 3);
		Assert.Equal(start.y - 1, At("Cloud").y, 3);
	}
}
