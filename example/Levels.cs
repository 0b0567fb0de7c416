// The levels that the game's scene files would hold, built in code: 0 the menu, 1 the versus game,
// 2 survival, then the two prototypes, Brain and LegitAStar. Art and sounds are blank
// placeholders: a white material, a clip with a name.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using StandIn;

public static class Levels {
	public static void Register() {
		Engine.AddLevel("Menu", Menu);
		Engine.AddLevel("SnakeVsSnake", Versus);
		Engine.AddLevel("Survival", Survival);
		Engine.AddLevel("Brain", Brain);
		Engine.AddLevel("LegitAStar", Walker);
	}

	static void Menu() {
		InitializeGame menu = new GameObject("Menu").AddComponent<InitializeGame>();
		menu.SnakeVSnake = new GameObject("SnakeVSnake").AddComponent<Button>();
		menu.Survival = new GameObject("Survival").AddComponent<Button>();
		menu.HighScore = Label("HighScore", null);
	}

	static void Versus() {
		new GameObject("Grid").AddComponent<GridObjects>().Tile = Tile();
		new GameObject("Main Camera").AddComponent<EnableSnake>();
		new GameObject("Enemy Snake").AddComponent<EnableSnake>();
	}

	static void Survival() {
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		Player player = Clips(camera.AddComponent<Player>());
		player.MuliplyerText = Label("MultiplyerText", null);
		player.ScoreText = Label("ScoreText", null);
		player.MultiplyTimerText = Label("MultiplyTimerText", null);

		GameObject head = Cell(new GameObject("SnakeHead"), 11, 11);
		head.tag = "Snake";
		GameManager game = Clips(head.AddComponent<GameManager>());
		game.PausePanel = new GameObject("PausePanel");
		game.EndGamePanel = new GameObject("EndGamePanel");
		game.GameOverText = Label("GameOverText", game.EndGamePanel);
		game.ThisScore = Label("ThisScore", game.EndGamePanel);
		game.HighScore = Label("HighScore", game.EndGamePanel);
		game.SnakeSegment = Cell(Engine.Prefab("SnakeSegment"), 0, 0);
		game.SnakeSegment.tag = "Snake";

		GameObject food = Cell(new GameObject("Food"), 16, 14);
		food.GetComponent<Collider2D>().isTrigger = true;
		food.AddComponent<individualFood>().ScriptBox = camera;

		foreach (Vector2 place in new[] { new Vector2(4, 17), new Vector2(17, 4) }) {
			GameObject turret = new GameObject("Turret");
			turret.transform.position = place;
			turret.AddComponent<Renderer>();
			turret.AddComponent<LineRenderer>();
			turret.AddComponent<AudioSource>();
			Clips(turret.AddComponent<turretClass>()).PlayerHead = head;
			Engine.SetParent(new GameObject("missile"), turret);
			Engine.SetParent(new GameObject("crosshair"), turret);
		}
	}

	static void Brain() {
		new GameObject("GameBrain").AddComponent<GameBrain>().tilePrefab = Tile();
		new GameObject("SnakeBrain").AddComponent<SnakeBrain>();
	}

	static void Walker() {
		new GameObject("LegitAStar").AddComponent<LegitAStar>().transform.position = new Vector2(12, 12);
	}

	static GameObject Tile() {
		GameObject tile = Engine.Prefab("Tile");
		tile.AddComponent<Renderer>();
		return tile;
	}

	/// <summary>A cell of the board that can be hit: a white box of one unit.</summary>
	static GameObject Cell(GameObject cell, float x, float y) {
		cell.transform.position = new Vector2(x, y);
		cell.AddComponent<Renderer>();
		cell.AddComponent<Collider2D>();
		return cell;
	}

	static Text Label(string name, GameObject panel) {
		GameObject label = new GameObject(name);
		if (panel != null) {
			Engine.SetParent(label, panel);
		}
		return label.AddComponent<Text>();
	}

	/// <summary>Gives each sound field of a script a silent clip named after the field.</summary>
	static T Clips<T>(T script) {
		foreach (FieldInfo field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(script, new AudioClip { name = field.Name });
			} else if (field.FieldType == typeof(AudioClip[])) {
				field.SetValue(script, new[] { new AudioClip { name = field.Name } });
			}
		}
		return script;
	}
}
