/*
 * xUnit facts drive the GamePlay scene through Host frames while holding keys, then check the
 * player's state, renderers, the sounds in Host.printed and the texts in Host.shown. Host.Run with
 * 0 seconds still runs one frame. A key counts as pressed only in the first frame it is held after
 * a frame without it, so Run(0, key) followed by Run(0) gives exactly one press.
 */
using System;
using UnityEngine;
using Xunit;

public class GameTests {
	[Fact]
	public void TheOpeningFreezesThePlayerThenPromptsUntilTab() {
		Play.Load("GamePlay 1");
		// 87 frames with W held, yet the opening keeps the player where it started.
		Host.Run(2.9f, KeyCode.W);
		PlayerBehaviour player = Play.Find<PlayerBehaviour>();
		Assert.False(player.enabled);
		Assert.True(player.audio.mute);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.DoesNotContain("play speakObjective", Host.printed);
		Host.Run(3, KeyCode.F);
		Assert.Contains("play speakObjective", Host.printed);
		Assert.Contains("Aperte TAB para mostrar os objetivos!", Host.shown);
		Host.Run(0, KeyCode.Tab);
		Host.Run(0.5f, KeyCode.W);
		Assert.True(player.enabled);
		Assert.False(player.audio.mute);
		// Fifteen frames at 2 units a second come to 1.0, just over the 0.9 checked.
		Assert.True(player.transform.position.z > 0.9f);
		Assert.DoesNotContain("Aperte TAB para mostrar os objetivos!", Host.shown);
	}

	[Fact]
	public void TabShowsTheCollectedObjectivesAndCollectingThemAllWins() {
		ObjectivesBehaviour list = Play.Opened().objectives;
		Host.Run(0, KeyCode.Tab);
		Assert.True(list.paper.enabled);
		Assert.False(list.objectives[0].enabled);
		Host.Run(0, KeyCode.E);
		Host.Run(0, KeyCode.Tab);
		Assert.True(list.objectives[0].enabled);
		Assert.False(list.objectives[1].enabled);
		// A frame without Tab hides the list again, so it shows only while Tab is held.
		Host.Run(0);
		Assert.False(list.paper.enabled || list.objectives[0].enabled);
		// 1.5 s of W walks about 3 units, to z = 3, which leaves the doll's sphere 2.5 ahead and
		// in reach.
		Host.Run(1.5f, KeyCode.W);
		Host.Run(0, KeyCode.E);
		Assert.Equal("YouWin", Application.loadedLevelName);
	}

	[Fact]
	public void ObjectiveIdsCountFromOneAndOnlyAllTickedWins() {
		ObjectivesBehaviour list = Play.Opened().objectives;
		list.setNewObjective(2);
		list.setNewObjective(2);
		Host.Run(0, KeyCode.Tab);
		Assert.True(list.objectives[1].enabled);
		Assert.False(list.objectives[0].enabled);
		Assert.Equal("GamePlay 1", Application.loadedLevelName);
		// Id 0 maps to index -1.
		Assert.Throws<IndexOutOfRangeException>(() => list.setNewObjective(0));
		list.setNewObjective(1);
		Host.Run(0);
		Assert.Equal("YouWin", Application.loadedLevelName);
	}

	[Fact]
	public void LookingAtAnInteractObjectPromptsAndECallsIt() {
		PlayerBehaviour player = Play.Opened();
		Assert.Contains("Pressione E para interagir", Host.shown);
		Host.Run(0, KeyCode.E);
		Assert.True(player.handLanterna.active);
		Host.Run(1.5f, KeyCode.D);
		Assert.Contains("hand", Host.shown);
	}

	[Fact]
	public void OnlyAnInteractTaggedObjectWithinThreeUnitsIsSelected() {
		PlayerBehaviour player = Play.Opened();
		GameObject doll = Play.Named("Doll");
		// From z = 2.4 the ray meets the doll's sphere 3.1 ahead, out of reach; from 2.6 it is 2.9
		// ahead and selected. The flashlight's sphere around z = 2 holds both starting points, so
		// it is passed over.
		player.transform.position = new Vector3(0, 0, 2.4f);
		Host.Run(0, KeyCode.E);
		Assert.Null(player.selectedItem);
		Assert.True(doll.active);
		player.transform.position = new Vector3(0, 0, 2.6f);
		Host.Run(0);
		Assert.Same(doll, player.selectedItem);
		doll.tag = "Untagged";
		Host.Run(0);
		Assert.Null(player.selectedItem);
		Assert.DoesNotContain("Pressione E para interagir", Host.shown);
	}

	[Fact]
	public void TheFlashlightIsPickedUpThenFTogglesItsLightAndBar() {
		PlayerBehaviour player = Play.Opened();
		Host.Run(0, KeyCode.F);
		Assert.False(player.lightFlash.enabled);
		Host.Run(0, KeyCode.E);
		Host.Run(0);
		Assert.True(player.handLanterna.active && player.lanterna.animation.isPlaying);
		Assert.False(Play.Named("Flashlight").GetComponent<Renderer>().enabled);
		Assert.Contains("Aperte F para ligar a lanterna", Host.shown);
		Host.Run(0, KeyCode.F);
		Assert.True(player.lightFlash.enabled && player.hudFlashLight.gameObject.active);
		Assert.Contains("play eventLanterna", Host.printed);
		Host.Run(2);
		// Two lit seconds take the charge from 10 to about 9, a drain of 0.5 a second, and the
		// bar's scale follows as charge over total charge.
		Assert.InRange(player.chargeFlashLight, 8.9f, 9.1f);
		Assert.InRange(player.hudFlashLight.bar.localScale.y, 0.89f, 0.91f);
		Host.Run(0, KeyCode.F);
		Assert.False(player.lightFlash.enabled || player.hudFlashLight.gameObject.active);
		// At 0.5 a second, a charge of 0.1 lasts 0.2 s, well inside the 0.5 s run below.
		player.chargeFlashLight = 0.1f;
		Host.Run(0);
		Host.Run(0, KeyCode.F);
		Assert.True(player.lightFlash.enabled);
		Host.Run(0.5f);
		Assert.False(player.lightFlash.enabled || player.hudFlashLight.gameObject.active);
	}

	[Fact]
	public void TheKeyIsPickedUpAndShownOnTheHud() {
		PlayerBehaviour player = Play.Opened();
		Host.Run(1.5f, KeyCode.A);
		Host.Run(0, KeyCode.E);
		GameObject key = Play.Named("Key");
		Assert.False(key.GetComponent<Renderer>().enabled || key.GetComponent<Collider>().enabled);
		Host.Run(0);
		Assert.True(player.haveKey && player.Key.enabled);
	}

	[Fact]
	public void NoKeySpeaksOnlyWhenNothingElseIsPlaying() {
		Play.Opened();
		EventsBehaviour events = Play.Find<EventsBehaviour>();
		// speakGate lasts 1 s, so NOKEY is dropped while it plays and, after Run(1), speaks.
		events.SwitchEvent(Events.BOXS);
		Host.Run(0);
		events.SwitchEvent(Events.NOKEY);
		Host.Run(0);
		Assert.Equal(Events.NONE, events.currentEvent);
		Assert.Contains("play speakGate", Host.printed);
		Assert.DoesNotContain("play speakNoKey", Host.printed);
		Host.Run(1);
		events.SwitchEvent(Events.NOKEY);
		Host.Run(0);
		Assert.Contains("play speakNoKey", Host.printed);
		events.SwitchEvent(Events.CLOTILDE);
		Host.Run(0);
		Assert.Contains("play eventClotilde", Host.printed);
	}

	[Fact]
	public void EscapeAsksToQuitNGoesBackAndSQuits() {
		Play.Opened();
		// Escape asks; the frame after it shows the question.
		Host.Run(0, KeyCode.Escape);
		Host.Run(0);
		Assert.Contains("Deseja sair? S / N", Host.shown);
		Host.Run(0, KeyCode.N);
		Host.Run(0);
		Assert.DoesNotContain("Deseja sair? S / N", Host.shown);
		Assert.False(Host.quit);
		Host.Run(0, KeyCode.Escape);
		Host.Run(0, KeyCode.S);
		Assert.True(Host.quit);
	}
}
