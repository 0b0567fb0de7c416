/*
 * Plays the versus level "1" on seed 1, where the player's snake on the main camera and an enemy
 * snake move over a 30 by 30 grid of tile objects held in a static list. Setting a tile active
 * makes it taken, which the tests use to build walls and block routes. Each snake's
 * EnablePathfinding keeps its planned route as a list of tiles running from the head to the food.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using StandIn;
using Xunit;

public class VersusTests : Play {
	static EnableSnake Snake(string name) {
		return Engine.Find(name).GetComponent<EnableSnake>();
	}

	static GameObject TileAt(int x, int y) {
		// Tiles are stored row by row: TileAt(10, 11) is entry 11 × 30 + 10 = 340.
		return GridObjects.Grid[y * GridObjects.GridSize + x];
	}

	[Fact]
	public void ThePlayersSnakeTurnsByArrowAndStopsAtTheEdge() {
		Load("1", 1);
		Engine.Frame();
		Assert.Equal(900, GridObjects.Grid.Count);
		List<GameObject> body = Snake("Main Camera").myBody;
		Vector2 start = body[0].transform.position;
		// The player's snake starts with seven segments and steps one cell each 0.25 s.
		Assert.Equal(7, body.Count);
		Engine.Run(0.25f);
		Assert.Equal(new Vector2(start.x, start.y + 1), (Vector2)body[0].transform.position);
		Assert.Equal(Color.green, body[1].renderer.material.color);
		Engine.PressKey(KeyCode.RightArrow);
		Engine.Frame();
		// The down press comes before the snake has stepped right and does not take effect: one
		// step moves it right, and eight more seconds carry it to column 29, where it dies at the
		// edge.
		Engine.PressKey(KeyCode.DownArrow);
		Engine.Run(0.25f);
		Assert.Equal(new Vector2(start.x + 1, start.y + 1), (Vector2)body[0].transform.position);
		Engine.Run(8);
		Assert.Equal(new Vector2(29, start.y + 1), (Vector2)body[0].transform.position);
		Assert.Contains("snake dead", log.ToString());
		// Meanwhile, the enemy's head has ended on the top row, y 29.
		Vector2 other = Snake("Enemy Snake").myBody[0].transform.position;
		Assert.Equal(29, other.y);
		// Going through the menu and back must rebuild the static grid to 900 tiles rather than
		// add to it.
		Engine.Load("0");
		Engine.Load("1");
		Assert.Equal(900, GridObjects.Grid.Count);
	}

	[Fact]
	public void RowEndsAreTheirOwnLeftAndRightNeighbours() {
		Load("1", 1);
		// Neighbour 0 of column 0 and neighbour 1 of column 29 are the tile itself, while
		// neighbour 1 of column 0 is column 1.
		Assert.Same(TileAt(0, 5), TileAt(0, 5).GetComponent<TileGO>().myNeighbors[0]);
		Assert.Same(TileAt(29, 5), TileAt(29, 5).GetComponent<TileGO>().myNeighbors[1]);
		Assert.Same(TileAt(1, 5), TileAt(0, 5).GetComponent<TileGO>().myNeighbors[1]);
	}

	[Fact]
	public void ASnakeStopsOnATakenTile() {
		Load("1", 1);
		Engine.Frame();
		List<GameObject> body = Snake("Main Camera").myBody;
		Vector2 head = body[0].transform.position;
		// Activating the tile just above the head takes it; after a second the head sits on that
		// tile and has gone no further.
		TileAt((int)head.x, (int)head.y + 1).SetActive(true);
		Engine.Run(1);
		Assert.Equal(new Vector2(head.x, head.y + 1), (Vector2)body[0].transform.position);
		Assert.Contains("snake dead", log.ToString());
	}

	[Fact]
	public void EachSnakePlansItsPathToTheFoodAndPlansAgainWhenItIsBlocked() {
		Load("1", 1);
		Engine.Run(0.4f);
		foreach (EnableSnake snake in new[] { Snake("Main Camera"), Snake("Enemy Snake") }) {
			List<GameObject> path = snake.GetComponent<EnablePathfinding>().currentPath;
			Assert.Same(snake.myBody[0], path[0]);
			Assert.Same(GridObjects.AllFood[0], path[path.Count - 1]);
			Assert.Equal(Color.red, GridObjects.AllFood[0].renderer.material.color);
			// Taking the middle tile of the route makes the next frame plan a route without it.
			GameObject blocked = path[path.Count / 2];
			blocked.SetActive(true);
			Engine.Frame();
			Assert.DoesNotContain(blocked, snake.GetComponent<EnablePathfinding>().currentPath);
		}
		// A minute of both snakes playing must throw nothing.
		Engine.Run(60);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AWalkIntoADeadEndBehindADeadEndEnds() {
		Load("1", 1);
		EnablePathfinding seeker = new GameObject("Seeker").AddComponent<EnablePathfinding>();
		// These walls close the cells (10, 9) and (10, 10) in on every side, and the start (10,
		// 11) is itself one of them, with the goal (10, 3) lying outside.
		foreach (GameObject wall in new[] { TileAt(9, 8), TileAt(9, 9), TileAt(9, 10), TileAt(9, 11), TileAt(10, 8), TileAt(11, 8), TileAt(11, 9), TileAt(11, 10), TileAt(11, 11), TileAt(10, 11) }) {
			wall.SetActive(true);
		}
		// The search runs on another thread with a five-second limit, so a walk that never ends
		// fails the test instead of hanging it; from the start, the path goes into the pocket and
		// stops at its far end.
		Assert.True(Task.Run(() => seeker.Search(TileAt(10, 11), TileAt(10, 3))).Wait(5000));
		Assert.Equal(new[] { TileAt(10, 11), TileAt(10, 10), TileAt(10, 9) }, seeker.currentPath);
		seeker = new GameObject("Seeker").AddComponent<EnablePathfinding>();
		// Starting just outside, on (10, 12), the path holds only the start tile.
		seeker.Search(TileAt(10, 12), TileAt(10, 3));
		Assert.Equal(new[] { TileAt(10, 12) }, seeker.currentPath);
	}
}
