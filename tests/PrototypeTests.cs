/*
 * Exercises three prototype scripts on seed 1: the Brain snake on its 400-tile grid, whose tiles
 * are told apart only by material colour; the LegitAStar walker stepping toward its target; and a
 * Tile's neighbour test and score.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using StandIn;
using Xunit;

public class PrototypeTests : Play {
	static Vector2[] Tiles(Color colour) {
		// Matching uses Color ==, which is exact here, so only tiles painted with that very preset
		// colour are picked.
		return GameBrain.Grid.Where(t => t.renderer.material.color == colour).Select(t => (Vector2)t.transform.position).ToArray();
	}

	[Fact]
	public void TheBrainSnakeCrossesItsGridAndTurnsAwayAtTheEdge() {
		Load("Brain", 1);
		Engine.Run(1);
		Assert.Equal(400, GameBrain.Grid.Count);
		Assert.Single(Tiles(Color.red));
		// Where keeps the grid's own order, so the five green cells on row 10.5 must come out as x
		// 1.5 to 5.5 in that order.
		Assert.Equal(new[] { 1.5f, 2.5f, 3.5f, 4.5f, 5.5f }, Tiles(Color.green).Where(p => p.y == 10.5f).Select(p => p.x));
		Engine.Run(3.4f);
		Assert.Equal(5, Tiles(Color.green).Length);
		// After 4.4 s in all the snake still has five cells, one of them at x 19.5 a row above its
		// start, so it turned at the edge instead of leaving the grid.
		Assert.Contains(new Vector2(19.5f, 11.5f), Tiles(Color.green));
		for (int step = 0; step < 40; step++) {
			Engine.Run(0.2f);
			Assert.True(Tiles(Color.green).Length >= 4);
		}
		Assert.Empty(Engine.Exceptions);
		// Reloading must rebuild the static grid to 400 tiles rather than add a second set to it.
		Engine.Load("Brain");
		Assert.Equal(400, GameBrain.Grid.Count);
	}

	[Fact]
	public void TheWalkerWalksItsPathToTheTargetACellASecondThenPicksAnother() {
		Load("LegitAStar", 1);
		LegitAStar walker = Engine.Find("LegitAStar").GetComponent<LegitAStar>();
		Engine.Frame();
		Engine.Frame();
		Assert.DoesNotContain(walker.openTiles, t => walker.closedTiles.Exists(c => c.myPosition == t.myPosition));
		Engine.Run(1.5f);
		Assert.Equal(new Vector2(11, 12), At("LegitAStar"));
		Engine.Run(1);
		Assert.Equal(new Vector2(11, 11), At("LegitAStar"));
		Engine.Run(2);
		Assert.Equal(new Vector2(10, 10), At("LegitAStar"));
		Engine.Run(1);
		// target is private, so it is read by reflection; once the walker has reached (10, 10),
		// the target must have moved elsewhere.
		object target = typeof(LegitAStar).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(walker);
		Assert.NotEqual(new Vector2(10, 10), (Vector2)target);
	}

	[Fact]
	public void ATileIsInRangeOfItsFourNeighboursAndScoresItsStepDistances() {
		Tile tile = new Tile { tilePosition = new Vector2(1, -1) };
		// Only cells one step away along an axis are in range; the diagonal (0, 0) and the tile's
		// own cell are not.
		Assert.True(tile.range(new Vector2(1, 0)));
		Assert.True(tile.range(new Vector2(0, -1)));
		Assert.False(tile.range(new Vector2(0, 0)));
		Assert.False(tile.range(new Vector2(1, -1)));
		// From (1, -1) the step distances are 2 + 4 = 6 to (3, 3) and 1 + 1 = 2 to (0, 0), which
		// sum to 8, and the result is also kept in myScore.
		Assert.Equal(8, tile.FindScore(new Vector2(3, 3), new Vector2(0, 0)));
		Assert.Equal(8, tile.myScore);
	}
}
