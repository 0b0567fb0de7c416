/*
 * Runs a grid snake game on one head object. Start builds a pool of inactive segments and a
 * five-piece body, then launches SnakeStep, which reschedules itself every gameSpeed seconds to
 * move the body one tile. Update reads input through SnakeController and checks the walls and
 * self-collision. AteEgg and HurtSnake grow or shrink the body from outside. EndGame runs once per
 * game, guarded by the static endGame flag, and shows the score panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Only the reverse of the current value is refused as a new heading, so the snake cannot turn
	/// back into itself.
	/// </summary>
	private enum currentDirection
	{
		Left,
		Right,
		Up,
		Down
	}
	public GameObject snakeHeadObject;

	/// <summary>
	/// Static fields keep their values across scene reloads, which is why Start sets gameSpeed and
	/// endGame again.
	/// </summary>
	public static float gameSpeed;

	/// <summary>
	/// SnakePool holds every segment ever made. SnakeBody lists the active ones in order from the
	/// head, with index 0 being this object.
	/// </summary>
	public List<GameObject> SnakePool = new List<GameObject>();
	public List<GameObject> SnakeBody = new List<GameObject>();
	public GameObject EndGamePanel;
	public GameObject PausePanel;
	public Text GameOverText;
	public Text HighScore;
	public Text ThisScore;
	public GameObject SnakeSegment;
	private GameObject newSegment;
	private Vector2 currentFoodPos;

	public static Vector2 SnakeHeadPos;

	private Vector2 startTouch;

	private currentDirection direction;
	private Color headColor;
	/// <summary>
	/// Allows one keyboard turn per step. SnakeStep clears it after each move, so two fast key
	/// presses cannot reverse the snake within one tile.
	/// </summary>
	private bool tookStepMove;
	public AudioClip DeathSound;

	bool UsingTouch = true;

	// Use this for initialization
	void Start ()
	{
		PausePanel.SetActive(false);
		// Saved here so that ChangeColor can put the head back to this color after a hit flash.
		headColor = gameObject.renderer.material.color;
		gameSpeed = 0.15f;
		endGame = false;

		Vector2 offScreenSpawn = new Vector2 (-10, -10);

		// Pool segments wait off the grid at (-10,-10) and are switched on when needed. If all 500
		// are active, AteEgg adds nothing.
		for (int i = 0; i < 500; i++) {
			SnakePool.Add((GameObject)Instantiate(SnakeSegment, offScreenSpawn, Quaternion.identity));
			SnakePool[i].SetActive(false);
		}

		SnakeHeadPos = new Vector2 (11, 11);
		// The head sits at (11,11) and pool segments 1 to 4 sit below it at y = 10, 9, 8, 7. Pool
		// entry 0 stays free, so it is the first segment AteEgg hands out.
		for (int i = 0; i < 5; i++) {
			if(i == 0)
			{
				//THE HEAD
				SnakeBody.Add(gameObject);
				SnakeBody[0].transform.position = new Vector2(SnakeHeadPos.x,SnakeHeadPos.y - i);

			}
			else
			{
				SnakeBody.Add(SnakePool[i]);
				SnakeBody[i].SetActive(true);
				SnakeBody[i].transform.position = new Vector2(SnakeHeadPos.x,SnakeHeadPos.y - i);
			}
		}

		EndGamePanel.SetActive (false);
		direction = currentDirection.Up;
		StartCoroutine ("SnakeStep");
	}

	public void PauseMenu()
	{
		// WaitForSeconds runs on scaled time, so this tiny scale stalls SnakeStep and ChangeColor
		// until UnPause sets it back to 1.
		Time.timeScale = 0.00001f;
		PausePanel.SetActive (true);
	}

	public void UnPause()
	{
		Time.timeScale = 1;
		PausePanel.SetActive (false);
	}

	public static bool endGame = false;

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(PausePanel.activeSelf == false){
				PauseMenu();
			}
			else{
				UnPause();
			}
		}

		//wall colisions
		if (SnakeHeadPos.x > 20 || SnakeHeadPos.x < 0 || SnakeHeadPos.y > 20 || SnakeHeadPos.y < 0) {
			StartCoroutine("EndGame");
			Debug.Log("it was me who did it");
		}

		SnakeController ();
		SelfCollision ();
	}

	public void AteEgg()
	{
		// The points awarded equal the body length before the new segment is added.
		Camera.main.GetComponent<Player> ().AddToGameScore (SnakeBody.Count);
		foreach (GameObject seg in SnakePool) {
			Debug.Log("narrowing down");
			if (seg.activeSelf == false) {
				Debug.Log("checking for open segs");
				SnakeBody.Add (seg);
				newSegment = seg;
				seg.SetActive (true);
				// After the Add, Count-2 is the old tail, so the new segment starts on top of it
				// and separates on the next step.
				seg.transform.position = SnakeBody [SnakeBody.Count-2].transform.position;
				return;
			}
		}
	}

	public void HurtSnake(GameObject segment)
	{
		StartCoroutine ("ChangeColor", segment);
	}

	private IEnumerator ChangeColor(GameObject segment)
	{
		Color before = segment.renderer.material.color;
		segment.renderer.material.color = Color.red;
		yield return new WaitForSeconds (0.03f);


		// Removes the tail only when a segment other than the head remains. Once only the head is
		// left, the game ends.
		if (SnakeBody.Count > 1) {
			SnakeBody[SnakeBody.Count-1].SetActive(false);
			SnakeBody[SnakeBody.Count-1].transform.position = new Vector2(-10,-10);
			SnakeBody.RemoveAt(SnakeBody.Count-1);
		}

		if (SnakeBody.Count <= 1) {
			StartCoroutine ("EndGame");		
		}


		segment.renderer.material.color = before;
		gameObject.renderer.material.color = headColor;
	}

	void SnakeController()
	{
		//check if player has taken a step
		if (tookStepMove == false) {
			//SET PLATFORM
			if (!UsingTouch) {
				//PC CONTROLS
				if (Input.GetKeyDown(KeyCode.LeftArrow) && direction != currentDirection.Right)
				{
					//direction Left
					direction = currentDirection.Left;
					tookStepMove = true;
				}
				if (Input.GetKeyDown(KeyCode.RightArrow) && direction != currentDirection.Left)
				{
					//direction Right
					direction = currentDirection.Right;
					tookStepMove = true;
				}
				if (Input.GetKeyDown(KeyCode.DownArrow) && direction != currentDirection.Up)
				{
					//direction Down
					direction = currentDirection.Down;
					tookStepMove = true;
				}
				if (Input.GetKeyDown(KeyCode.UpArrow) && direction != currentDirection.Down)
				{
					//direction Up
					direction = currentDirection.Up;
					tookStepMove = true;
				}
			}
			else
			{
				//TOUCH CONTROLS
				if (Input.touchCount > 0) {
					// A swipe is measured from the position where the touch began to the position
					// where it ended.
					if(Input.GetTouch(0).phase == TouchPhase.Began)
					{
						startTouch = Input.GetTouch(0).position;
					}
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						Vector2 endTouch = Input.GetTouch(0).position;
						//touch is updated
						switch (direction) {
						case currentDirection.Down:
							if (startTouch.x < endTouch.x) {
								//direction Right
								direction = currentDirection.Right;				
							}else if(startTouch.x > endTouch.x){
								//direction Left
								direction = currentDirection.Left;
							}
							break;
						case currentDirection.Up:
							if (startTouch.x < endTouch.x) {
								//direction Right
								direction = currentDirection.Right;				
							}else if(startTouch.x > endTouch.x){
								//direction Left
								direction = currentDirection.Left;
							}
							break;
						case currentDirection.Left:
							if (startTouch.y < endTouch.y) {
								//direction Up
								direction = currentDirection.Up;
							}else if(startTouch.y > endTouch.y){
								//direction Down
								direction = currentDirection.Down;
							}
							break;
						case currentDirection.Right:
							if (startTouch.y < endTouch.y) {
								//direction Up
								direction = currentDirection.Up;
							}else if(startTouch.y > endTouch.y){
								//direction Down
								direction = currentDirection.Down;
							}
							break;
						}//switch over
					}//touch phase ended
				}//if there was a touch
			}
		}
	}

	public IEnumerator SnakeStep()
	{
		//directions change the snake rotation
		//new head position is the direction time 1

		if (direction == currentDirection.Left) {
			transform.rotation = Quaternion.Euler(0,0,90);
			//assignTail position
			SnakeBody[SnakeBody.Count-1].transform.position = SnakeBody[0].transform.position;
			//change head pos
			SnakeHeadPos = new Vector2 (SnakeHeadPos.x - 1, SnakeHeadPos.y);

			SnakeBody[0].transform.position = SnakeHeadPos;

			//change positions
			SnakeBody.Insert(1,SnakeBody[SnakeBody.Count-1]);
			SnakeBody.RemoveAt(SnakeBody.Count-1);
			tookStepMove = false;
		}
		if (direction == currentDirection.Right) {
			transform.rotation = Quaternion.Euler(0,0,-90);
			//assignTail position
			SnakeBody[SnakeBody.Count-1].transform.position = SnakeBody[0].transform.position;
			//change head pos
			SnakeHeadPos = new Vector2 (SnakeHeadPos.x + 1, SnakeHeadPos.y);
			SnakeBody[0].transform.position = SnakeHeadPos;

			//change positions
			SnakeBody.Insert(1,SnakeBody[SnakeBody.Count-1]);
			SnakeBody.RemoveAt(SnakeBody.Count-1);
			tookStepMove = false;
		}
		if (direction == currentDirection.Up) {
			transform.rotation = Quaternion.Euler(0,0,0);
			//assignTail position
			SnakeBody[SnakeBody.Count-1].transform.position = SnakeBody[0].transform.position;
			//change head pos
			SnakeHeadPos = new Vector2 (SnakeHeadPos.x, SnakeHeadPos.y+1);
			SnakeBody[0].transform.position = SnakeHeadPos;

			//change positions
			SnakeBody.Insert(1,SnakeBody[SnakeBody.Count-1]);
			SnakeBody.RemoveAt(SnakeBody.Count-1);
			tookStepMove = false;
		}
		if (direction == currentDirection.Down) {
			transform.rotation = Quaternion.Euler(0,0,180);
			//assignTail position
			SnakeBody[SnakeBody.Count-1].transform.position = SnakeBody[0].transform.position;
			//change head pos
			SnakeHeadPos = new Vector2 (SnakeHeadPos.x, SnakeHeadPos.y-1);
			SnakeBody[0].transform.position = SnakeHeadPos;

			//change positions
			SnakeBody.Insert(1,SnakeBody[SnakeBody.Count-1]);
			SnakeBody.RemoveAt(SnakeBody.Count-1);
			tookStepMove = false;
		}

		foreach (GameObject seg in SnakeBody) {
			// For each tile under a segment, sets its AStarGrid.TileList entry to false if that
			// entry was true. Positions that are not keys are left out.
			if(AStarGrid.TileList.ContainsKey(seg.transform.position))
			{
				//we found a match
				bool full = true;

				if (AStarGrid.TileList.TryGetValue(seg.transform.position,out full))
				{
					if(full)
					{
						AStarGrid.TileList[seg.transform.position] = false;
					}
				}
			}
		}
		yield return new WaitForSeconds(gameSpeed);
		// The next step is queued only while the game is running. Setting endGame therefore stops
		// the movement loop after the current wait.
		if (endGame == false) {
			StartCoroutine ("SnakeStep");
		}
	}

	public void SelfCollision()
	{
		foreach (GameObject seg in SnakeBody) {
			//everything but the head
			if(seg != SnakeBody[0])
			{
				//Check X Check Y
				if(SnakeHeadPos.x == seg.transform.position.x)
				{
					//Y line up
					if(SnakeHeadPos.y == seg.transform.position.y)
					{
						//Die
						StartCoroutine("EndGame");
					}
				}
			}
		}
	}

	/// <summary>
	/// The death sound plays at once; the score panel appears two seconds later. Only the first
	/// call of a game does this.
	/// </summary>
	private IEnumerator EndGame()
	{
		// Blocks the repeat calls that come from Update and SelfCollision on every frame.
		if (endGame) yield break;
		AudioSource.PlayClipAtPoint (DeathSound, Camera.main.transform.position, 0.1f);
		endGame = true;
		CancelInvoke ("SnakeStep");

		//game over text
		yield return new WaitForSeconds(2);

		int myScore = Camera.main.GetComponent<Player> ().ThisGameScore;
		ThisScore.text = "SCORE: "+myScore.ToString();

		//Kongregate
		KongregateAPI.SubmitData ("HighScore", myScore);

		//High Score
		if (myScore > PlayerPrefs.GetInt("HighScore",0)) {
			PlayerPrefs.SetInt("HighScore",myScore);
		}
		HighScore.text = "HIGHSCORE: "+PlayerPrefs.GetInt("HighScore",0).ToString();

		EndGamePanel.SetActive (true);
		GameOverText.enabled = false;

	}

	public void GoToMain ()
	{
		// Restores normal time in case the pause menu lowered it before the scene changes.
		Time.timeScale = 1f;
		Application.LoadLevel (0);
	}

	public void RestartScene ()
	{
		Time.timeScale = 1f;
		// Reloads the scene by name, which runs Start again and resets the static flags.
		string currentScene = Application.loadedLevelName;
		Application.LoadLevel (currentScene);
	}
}
