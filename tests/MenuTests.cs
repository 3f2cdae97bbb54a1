/*
 * Drives the menu, end-screen and intro scenes with Host key presses and checks which level each
 * key loads, what text is shown and whether the game quits.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void EnterLoadsTheIntroAndEscapeQuits() {
		Play.Load("MainMenu");
		// A zero-second run with Return held is enough to switch levels here.
		Host.Run(0, KeyCode.Return);
		Assert.Contains("Carregando...", Host.shown);
		Assert.Equal("IntroGame1", Application.loadedLevelName);

		Play.Load("MainMenu");
		Host.Run(0, KeyCode.Escape);
		Assert.True(Host.quit);
	}

	[Fact]
	public void EnterOnTheLoseScreenPlaysAgainAndOnTheWinScreenDoesNothing() {
		Play.Load("YouLose");
		Host.Run(0, KeyCode.Return);
		Assert.Equal("GamePlay 1", Application.loadedLevelName);

		Play.Load("YouWin");
		Host.Run(0, KeyCode.Return);
		Assert.Equal("YouWin", Application.loadedLevelName);
		// Nothing reaches Host.shown, so the win screen draws no text when Return is pressed.
		Assert.Empty(Host.shown);
	}

	[Fact]
	public void TheIntroShowsEveryFrameFromTheFirstIgnoresEnterAndLoadsTheGameWhenItsAudioEnds() {
		Play.Load("IntroGame1");
		Renderer quad = Play.Find<MoiveBehaviour>().renderer;
		Host.Run(0, KeyCode.Return);
		List<string> seen = new List<string>();
		int frames = 1;
		// frames starts at 1 for the Return run and counts each further run until the level
		// changes; null textures are skipped and names are kept in first-seen order.
		for (; Application.loadedLevelName == "IntroGame1"; frames++) {
			Texture frame = quad.material.mainTexture;
			if (frame != null && !seen.Contains(frame.name))
				seen.Add(frame.name);
			Host.Run(0);
		}
		Assert.Equal(new[] { "frame1", "frame2", "frame3", "frame4" }, seen);
		Assert.InRange(frames, 89, 92);
		Assert.Equal("GamePlay 1", Application.loadedLevelName);
	}

	[Fact]
	public void EnterSkipsTheIntroWhenItMaySkip() {
		Play.Load("IntroGame1");
		Play.Find<MoiveBehaviour>().canSkipp = true;
		Host.Run(0, KeyCode.Return);
		Assert.Equal("GamePlay 1", Application.loadedLevelName);
	}
}
