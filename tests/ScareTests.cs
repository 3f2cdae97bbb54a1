/*
 * Plays GamePlay 1 past its opening and moves the player by hand into trigger zones, then checks
 * which props appear or vanish, the heart's timeToHit, fog and view changes, and the timed death
 * sequence.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScareTests {
	[Fact]
	public void WalkingIntoAZoneShowsItsScareOnceAndRemovesThePropTwoSecondsLater() {
		PlayerBehaviour player = Play.Opened();
		GameObject skull = Play.Named("Skull1"), monster = Play.Named("Monster2");
		Assert.False(skull.active || monster.active);
		player.transform.position = new Vector3(0, 0, -29.8f);
		Host.Run(0.5f, KeyCode.S);
		Assert.True(skull.active);
		Assert.Contains("play susto1", Host.printed);
		// Entering the zone sets timeToHit to 1.5; the value is unchanged after leaving and
		// re-entering, so the scare fires only once.
		Assert.Equal(1.5f, player.heart.timeToHit, 3);
		Host.Run(0.5f, KeyCode.W);
		Host.Run(0.5f, KeyCode.S);
		Assert.Equal(1.5f, player.heart.timeToHit, 3);
		Assert.Contains(skull, Host.scene);
		// The trigger fell within the first half second, so at least 2.1 seconds have now passed,
		// beyond the two-second removal.
		Host.Run(1.1f);
		Assert.DoesNotContain(skull, Host.scene);
		player.transform.position = new Vector3(0, 0, -17.8f);
		Host.Run(0.5f, KeyCode.S);
		Assert.True(monster.active);
	}

	[Fact]
	public void OnlyThePlayerFiresAZoneMadrugaWaitsForItsTriggerAndTheTrapIsRemoved() {
		PlayerBehaviour player = Play.Opened();
		// A CharacterController that is not the player stands in the zone and fires nothing.
		new GameObject("Stranger").AddComponent<CharacterController>().transform.position = new Vector3(0, 0, -4);
		Host.Run(0.2f);
		Assert.DoesNotContain("play eventClotilde", Host.printed);
		GameObject madruga = Play.Named("Madruga"), trap = Play.Named("Zone TRAPSKULL");
		// Madruga stays hidden before each of the three moves and appears only after the third.
		foreach (float z in new[] { -40, -24, -40 }) {
			Assert.False(madruga.active);
			player.transform.position = new Vector3(0, 0, z);
			Host.Run(0.2f);
		}
		Assert.True(madruga.active);
		player.transform.position = new Vector3(0, 0, -28);
		Host.Run(0.2f);
		Assert.DoesNotContain(trap, Host.scene);
		Assert.Equal(1.2f, player.heart.timeToHit, 3);
	}

	[Fact]
	public void TheBlackoutFogsTheScreenTurnsTheViewAndClearsAgain() {
		PlayerBehaviour player = Play.Opened();
		EventsBehaviour events = Play.Find<EventsBehaviour>();
		Host.Run(3.5f, KeyCode.A);
		Assert.Equal(Events.BACK_DARK, events.currentEvent);
		Host.Run(1.5f);
		// The fog is at full density after 5 seconds in all; by 6 the view has turned to 90, and
		// by 8.1 the fog is back to 0.05 with no current event.
		Assert.Equal(1, RenderSettings.fogDensity, 3);
		Host.Run(1);
		Assert.Equal(90, player.GetComponent<MouseLook>().rotationX);
		Host.Run(2.1f);
		Assert.Equal(0.05f, RenderSettings.fogDensity, 3);
		Assert.Equal(Events.NONE, events.currentEvent);
	}

	[Fact]
	public void TheHeartBeatsAndAtThreeTenthsThePlayerDies() {
		PlayerBehaviour player = Play.Opened();
		Assert.Equal(3, Host.printed.Count(line => line == "play heartbeat"));
		Assert.True(player.heart.animation.isPlaying);
		// 0.31 keeps control and 0.29 removes it, so death comes at three tenths.
		player.heart.timeToHit = 0.31f;
		Host.Run(0);
		Assert.True(player.motor.canControl);
		player.heart.timeToHit = 0.29f;
		Host.Run(0);
		Assert.False(player.motor.canControl);
		Assert.Equal(0.1f, player.GetComponent<CharacterController>().height);
		Assert.True(player.blood.enabled && player.lanterna.useGravity);
		Assert.Null(player.lanterna.transform.parent);
		Assert.Contains("play lastWords", Host.printed);
		// voiceDeadWin is absent 1.2 seconds after death and played once by 3.9, and YouLose loads
		// only 0.2 seconds later.
		Host.Run(1.2f);
		Assert.DoesNotContain("play voiceDeadWin", Host.printed);
		Host.Run(2.7f);
		Assert.Single(Host.printed, "play voiceDeadWin");
		Assert.Equal("GamePlay 1", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("YouLose", Application.loadedLevelName);
	}

	[Fact]
	public void AddHorrorSpeedsTheHeartAndKillsOnceLifeRunsOut() {
		PlayerBehaviour player = Play.Opened();
		player.heart.timeToHit = 100;
		// The first AddHorror takes 0.5 off timeToHit, so 100 becomes 99.5; control survives three
		// calls and is lost on the fourth.
		player.AddHorror();
		Assert.Equal(99.5f, player.heart.timeToHit);
		Assert.True(player.horrorAnim.isPlaying);
		Assert.Contains("play fear", Host.printed);
		player.AddHorror();
		player.AddHorror();
		Assert.True(player.motor.canControl);
		player.AddHorror();
		Assert.False(player.motor.canControl);
	}
}
