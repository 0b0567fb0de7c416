/*
 * Drives the main menu. It shows the stored best score and loads a game scene by build index, or
 * quits. Each mode button records its choice in thisGame before switching scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitializeGame : MonoBehaviour
{
	public Button SnakeVSnake;
	public Button Survival;
	public Text HighScore;
	private enum GameType
	{
		Versus,
		Progression,
		Survival
	}

	private GameType thisGame;
	private enum GridSize
	{
		small,
		medium,
		large
	}
	private enum NumberOfEnemies
	{
		one,
		two,
		three
	}
	
	int gridSize = 25;

	// Use this for initialization
	void Start ()
	{
		// Reads the same "HighScore" key that GameManager writes, with 0 as the default.
		HighScore.text = "HIGHSCORE: "+PlayerPrefs.GetInt("HighScore",0).ToString();
	}

	public void StartVersus()
	{
		thisGame = GameType.Versus;
		// Versus uses scene 1 and Survival uses scene 2. Scene 0 is the menu that MainMenu returns
		// to.
		Application.LoadLevel (1);
	}

	public void StartSurvival()
	{
		thisGame = GameType.Survival;
		Application.LoadLevel (2);
	}

	public static void MainMenu()
	{
		Application.LoadLevel (0);
	}

	public void quitGame()
	{
		Application.Quit ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (Application.loadedLevelName == "SnakeVsSnake") {
			
		}
	}
}
