using System.Linq;
using UnityEngine;
using StandIn;
using Xunit;

public class SurvivalTests : Play {
	static GameManager Game { get { return Engine.Find("SnakeHead").GetComponent<GameManager>(); } }
	static Player Player { get { return Camera.main.GetComponent<Player>(); } }

	/// <summary>Survival with the food on the head's third cell: the head eats it after 0.3 s.</summary>
	static void LoadWithFoodAhead() {
		Load("2", 1);
		Engine.Find("Food").transform.position = new Vector2(11, 13);
		Engine.Run(0.25f);
	}

	[Fact]
	public void TheSnakeStepsUpAndASwipeTurnsItAcrossItsAxis() {
		Load("2", 1);
		Engine.Frame();
		Assert.Equal(new Vector2(11, 12), At("SnakeHead"));
		// Skip(1) drops the head; the four body cells sit straight below it, at y 11 down to 8.
		Assert.Equal(new[] { 11f, 10, 9, 8 }, Game.SnakeBody.Skip(1).Select(s => s.transform.position.y));
		Engine.Run(0.15f);
		Assert.Equal(new Vector2(11, 13), At("SnakeHead"));
		// A swipe mostly along x turns the head right; the later leftward swipe, back the way it
		// is going, is ignored, so it carries on to x 13.
		Engine.Swipe(new Vector2(0, 0), new Vector2(5, 1));
		Engine.Run(0.15f);
		Assert.Equal(new Vector2(12, 13), At("SnakeHead"));
		Engine.Swipe(new Vector2(5, 0), new Vector2(0, 0));
		Engine.Run(0.15f);
		Assert.Equal(new Vector2(13, 13), At("SnakeHead"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EscapePausesTheSnakeAndResumesIt() {
		Load("2", 1);
		Engine.Run(0.1f);
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Vector2 paused = At("SnakeHead");
		// A second while paused leaves the head where it was; after resuming, 0.5 s at one cell
		// each 0.15 s must lift it more than two cells.
		Engine.Run(1);
		Assert.Equal(paused, At("SnakeHead"));
		Assert.NotNull(Engine.Find("PausePanel"));
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(0.5f);
		Assert.Null(Engine.Find("PausePanel"));
		Assert.True(At("SnakeHead").y > paused.y + 2);
	}

	[Fact]
	public void EatingScoresAddsASegmentOnTheTailAndMovesTheFood() {
		LoadWithFoodAhead();
		Assert.Equal("Score 5", Label("ScoreText"));
		Assert.Equal(6, Game.SnakeBody.Count);
		// The new segment starts on the old tail's cell, so the last two positions match.
		Assert.Equal(Game.SnakeBody[4].transform.position, Game.SnakeBody[5].transform.position);
		Assert.NotEqual(new Vector2(11, 13), At("Food"));
		Vector2 body = Game.SnakeBody[2].transform.position;
		// Food half a cell from a body segment rather than the head must not count as eaten, so
		// the log still holds a single SnakeAteFood.
		Engine.Find("Food").transform.position = new Vector2(body.x + 0.5f, body.y);
		Engine.Run(0.05f);
		Assert.Equal(1, Count("SnakeAteFood"));
	}

	[Fact]
	public void TheMultiplierDropsToZeroFourSecondsAfterTheFood() {
		LoadWithFoodAhead();
		Assert.Equal("x1", Label("MultiplyerText"));
		Assert.Equal("3", Label("MultiplyTimerText"));
		// 3.5 s after the eat the multiplier still reads x1; 0.5 s more and it has run out.
		Engine.Run(3.5f);
		Assert.Equal("x1", Label("MultiplyerText"));
		Engine.Run(0.5f);
		Assert.Equal("x0", Label("MultiplyerText"));
	}

	[Fact]
	public void ScoresGrowWithTheMultiplierAndShortenTheStep() {
		Load("2", 1);
		Engine.Frame();
		// 1001 points shorten the step to .14; the next call adds 2000 rather than 1000, taking
		// the score to 1001 + 2000 = 3001 and the step to .12, and one more gives .1.
		Player.AddToGameScore(1001);
		Assert.Equal(.14f, GameManager.gameSpeed);
		Player.AddToGameScore(1000);
		Assert.Equal(3001, Player.ThisGameScore);
		Assert.Equal(.12f, GameManager.gameSpeed);
		Player.AddToGameScore(1000);
		Assert.Equal(.1f, GameManager.gameSpeed);
	}

	[Fact]
	public void TheMultiplierTurnsColourAsItGrows() {
		Load("2", 1);
		Engine.Frame();
		int size = 6;
		// Scores of 1 are added until the multiplier reaches 6, 11, 16 and 21 in turn, and a short
		// run lets the label be recoloured blue, cyan, yellow, then red.
		foreach (Color colour in new[] { Color.blue, Color.cyan, Color.yellow, Color.red }) {
			while (Player.currentMultiplyer < size) {
				Player.AddToGameScore(1);
			}
			size += 5;
			Engine.Run(0.05f);
			Assert.Equal(colour, Engine.Find("MultiplyerText").GetComponent<UnityEngine.UI.Text>().color);
		}
	}

	[Fact]
	public void TheWallEndsTheGameKeepsTheHighScoreAndTheGameRestarts() {
		LoadWithFoodAhead();
		// With no turn, the head runs up into the wall within 3.5 s; the score of 5 becomes the
		// high score and is submitted exactly once, as the log shows.
		Engine.Run(3.5f);
		Assert.Equal("SCORE: 5", Label("ThisScore"));
		Assert.Equal("HIGHSCORE: 5", Label("HighScore"));
		Assert.Equal(1, Count("KongregateAPI.SubmitData HighScore 5"));
		Engine.Click("PauseMenu");
		// Restart puts the head back on its first-frame cell, steps it normally again and removes
		// the end panel.
		Engine.Click("RestartScene");
		Engine.Frame();
		Assert.Equal(new Vector2(11, 12), At("SnakeHead"));
		Engine.Run(0.15f);
		Assert.Equal(new Vector2(11, 13), At("SnakeHead"));
		Assert.Null(Engine.Find("EndGamePanel"));
		Engine.Click("PauseMenu");
		Engine.Click("GoToMain");
		// Leaving for the main menu sets the time scale back to 1, and the menu then shows the
		// kept high score of 5.
		Assert.Equal(1, Time.timeScale);
		Engine.Frame();
		Assert.Equal("HIGHSCORE: 5", Label("HighScore"));
	}

	[Fact]
	public void TheSnakeDiesOnItsOwnBody() {
		Load("2", 1);
		Engine.Run(0.1f);
		// Right, then down, then left swipes bend the head back into its own body, ending the game
		// with no score.
		Engine.Swipe(new Vector2(0, 0), new Vector2(5, 0));
		Engine.Run(0.15f);
		Engine.Swipe(new Vector2(0, 5), new Vector2(0, 0));
		Engine.Run(0.15f);
		Engine.Swipe(new Vector2(5, 0), new Vector2(0, 0));
		Engine.Run(2.5f);
		Assert.Equal("SCORE: 0", Label("ThisScore"));
		Assert.NotNull(Engine.Find("EndGamePanel"));
	}

	[Fact]
	public void ASpinnersBeamCostsTheSnakeItsTail() {
		Load("2", 1);
		GameObject spinner = Engine.Find("Turret");
		spinner.transform.position = new Vector2(12, 15);
		// With the spinner moved to (12, 15), 0.7 s is enough for the snake to lose segments; the
		// grid's (11, 14) entry is then false while the far cell (0, 0) stays true.
		Engine.Run(0.7f);
		Assert.True(Game.SnakeBody.Count < 5);
		Assert.False(AStarGrid.TileList[new Vector2(11, 14)]);
		Assert.True(AStarGrid.TileList[new Vector2(0, 0)]);
	}

	[Fact]
	public void TheHeadOnATurretsCellRemovesItASecondLater() {
		Load("2", 1);
		GameObject turret = Engine.Find("Turret");
		// The head reaches (11, 14) at about 0.3 s; at 0.5 s the turret is still active, but by
		// 1.5 s it is gone.
		turret.transform.position = new Vector2(11, 14);
		Engine.Run(0.5f);
		Assert.True(turret.activeSelf);
		Engine.Run(1);
		Assert.False(turret.activeSelf);
	}

	[Fact]
	public void HurtingASnakeOfOneEndsTheGame() {
		Load("2", 1);
		Engine.Frame();
		// Removing four segments leaves only the head, so hurting it ends the game within 2.1 s
		// and sets the static endGame flag.
		Game.SnakeBody.RemoveRange(1, 4);
		Engine.Find("SnakeHead").SendMessage("HurtSnake", Engine.Find("SnakeHead"), SendMessageOptions.RequireReceiver);
		Engine.Run(2.1f);
		Assert.NotNull(Engine.Find("EndGamePanel"));
		Assert.True(GameManager.endGame);
	}
}
