/*
 * Checks the areas of the playfield: a player's own recharge zone refills its gun, the rival's
 * zone and the spike kill, and leaving the play area puts the player back at its respawn point.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ZoneTests
{
	[Fact]
	public void TheOwnZoneRefillsUntilThePlayerLeaves()
	{
		Round();
		// The recoil slides player 1 through its zone to the wall.
		Stick("1", 1, 0);
		float gun = 1;
		// The assignment records each frame's gun scale until refilling begins.
		Assert.True(Until(() => Sounds("Refill") || (gun = Gun("Player1")) < 0));
		Assert.True(gun < 1);
		Assert.Equal(1, Gun("Player1"));
		Assert.True(Sounds("Splash"));
		Engine.Run(0.5f);
		Assert.False(Sounds("Refill"));
	}

	[Fact]
	public void TheRivalsZoneKillsAndThePlayerComesBack()
	{
		Round();
		Put("Player1", At("RechargeArea2").x, 0.5f);
		Engine.Frame();
		Assert.True(Hidden("Player1"));
		Assert.True(Sounds("Death"));
		Engine.Run(1);
		Assert.False(Hidden("Player1"));
		Assert.Equal(At("RespawnPoint1"), At("Player1"));
	}

	[Fact]
	public void SpikesKillAndLeavingThePlayAreaSendsBack()
	{
		Round();
		Put("Player2", At("Spike").x, 0.5f);
		Engine.Frame();
		Assert.True(Hidden("Player2"));
		Put("Player1", 0, 40);
		Engine.Frame();
		Assert.Equal(At("RespawnPoint1"), At("Player1"));
	}
}
