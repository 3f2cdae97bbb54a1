/*
 * Holds movement keys in GamePlay 1 and checks position, speed, step sound, view width, light
 * pickups, fear sounds and water scrolling against the elapsed time.
 */
using UnityEngine;
using Xunit;

public class WorldTests {
	[Fact]
	public void WalkingMovesTheWayThePlayerFacesAndShiftRunsWithANarrowerView() {
		PlayerBehaviour player = Play.Opened();
		AudioSource steps = player.audio;
		Camera view = player.GetComponent<Camera>();
		// Turned 180 degrees, one second of S moves the player about 2 units along +z, which is
		// the walking speed.
		player.GetComponent<MouseLook>().rotationX = 180;
		Host.Run(1, KeyCode.S);
		Assert.InRange(player.transform.position.z, 1.9f, 2.1f);
		Assert.False(steps.mute);
		Assert.True(player.animationCam.isPlaying);
		// A run with no keys held mutes the steps and stops the camera animation.
		Host.Run(0);
		Assert.True(steps.mute);
		Assert.False(player.animationCam.isPlaying);
		// Shift doubles maxForwardSpeed from 2 to 4, swaps the step clip to run and halves the
		// field of view from 60 to 30; releasing it restores all three.
		Host.Run(1, KeyCode.S, KeyCode.LeftShift);
		Assert.Equal(4, player.motor.movement.maxForwardSpeed);
		Assert.Equal("run", steps.clip.name);
		Assert.Equal(30, view.fieldOfView);
		Host.Run(1, KeyCode.S);
		Assert.Equal(2, player.motor.movement.maxForwardSpeed);
		Assert.Equal("walk", steps.clip.name);
		Assert.Equal(60, view.fieldOfView);
	}

	[Fact]
	public void RunningStopsAfterTimeSprintUntilTheMeterRecovers() {
		PlayerBehaviour player = Play.Opened();
		// 5.5 seconds of sprinting exhausts the run; two seconds without Shift let it reach 4
		// again.
		Host.Run(5.5f, KeyCode.W, KeyCode.LeftShift);
		Assert.Equal(2, player.motor.movement.maxForwardSpeed);
		Host.Run(1, KeyCode.W, KeyCode.LeftShift);
		Assert.Equal(2, player.motor.movement.maxForwardSpeed);
		Host.Run(2, KeyCode.W);
		Host.Run(0, KeyCode.W, KeyCode.LeftShift);
		Assert.Equal(4, player.motor.movement.maxForwardSpeed);
	}

	[Fact]
	public void WalkingToEachLightCollectsItAndTheLastOneWins() {
		PlayerBehaviour player = Play.Opened();
		Host.Run(3.6f, KeyCode.D);
		Assert.Null(Play.Named("Light1"));
		Assert.NotNull(Play.Named("Light2"));
		Assert.Contains("Lights 1/3", Host.shown);
		// The first light sets the music volume to 0.52, and its label is gone 3.1 seconds later.
		Assert.Equal(0.52f, player.music.volume, 3);
		Host.Run(3.1f);
		Assert.DoesNotContain("Lights 1/3", Host.shown);
		Host.Run(4.5f, KeyCode.D);
		Assert.Equal("YouWin", Application.loadedLevelName);
	}

	[Fact]
	public void FearSoundsPlayOneOfTheirClipsEveryTimeToPlaySound() {
		Play.Load("GamePlay 1");
		SoundsFear fear = Play.Find<SoundsFear>();
		// No fear clip is set at 9.9 seconds, but one is by 10.1.
		Host.Run(9.9f);
		Assert.Null(fear.audio.clip);
		Host.Run(0.2f);
		Assert.Contains(fear.audio.clip, fear.soundsFears);
		Assert.Contains("play " + fear.audio.clip.name, Host.printed);
	}

	[Fact]
	public void TheWaterScrollsItsTextureAndBumpMapTogether() {
		Play.Load("GamePlay 1");
		Material water = Play.Find<WaterBehaviour>().renderer.material;
		// One second scrolls the offset by 0.2 on both axes, and the bump map offset matches it.
		Host.Run(1);
		Assert.Equal(0.2f, water.mainTextureOffset.x, 3);
		Assert.Equal(0.2f, water.mainTextureOffset.y, 3);
		Assert.Equal(water.mainTextureOffset, water.textureOffsets["_BumpMap"]);
	}
}
