using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void EnterLoadsTheIntroAndEscapeQuits() {
		Play.Load("MainMenu");
		Host.Run(0, KeyCode.Return);
		Assert.Contains("Carregando...", Host.shown);
		Assert.Equal("IntroGame1", Application.loadedLevelName);

		Play.Load("MainMenu");
		Host.Run(0, KeyCode.Escape);
		Assert.True(Host.quit);
	}
}
