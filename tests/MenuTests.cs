/*
 * Checks the menu level "0": on a fresh run its high-score label reads zero, and its three buttons
 * load the versus scene, load level 2, or quit.
 */
using UnityEngine;
using StandIn;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void ShowsAHighScoreOfZeroBeforeAnyGame() {
		Load("0", 1);
		Engine.Frame();
		Assert.Equal("HIGHSCORE: 0", Label("HighScore"));
	}

	[Fact]
	public void ButtonsLoadEachGameAndQuit() {
		Load("0", 1);
		Engine.Click("StartVersus");
		Assert.Equal("SnakeVsSnake", Application.loadedLevelName);
		Engine.Load("0");
		Engine.Click("StartSurvival");
		Assert.Equal(2, Application.loadedLevel);
		Engine.Load("0");
		Engine.Click("quitGame");
		Assert.True(Engine.Quit);
	}
}
