/*
 * Moves one snake over the GridObjects tiles, where an active tile is taken and an inactive one is
 * free. Start builds a seven-tile body and starts moveTimer, which calls SnakeMove every GameSpeed
 * seconds. Each move frees the tail, tests the tile ahead and pushes it on as the new head, then
 * recolours the body. Only the object named "Main Camera" reads the arrow keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnableSnake : MonoBehaviour {
	
	public List<GameObject> myBody;
	private List<GameObject> grid;
	public static float GameSpeed = 0.25f;
	private int GridSize;
	
	private int headPos = 400;
	
	public bool isPlayer;
	
	private enum direction {up, left, down, right};
	private direction currentDir;
	private direction lastDir;
	private bool SnakeAlive = true;
	
	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes 700, so the head index is 300..699, and the lowest body
		// index, 300 - 6*30 = 120, stays inside the grid.
		headPos = Random.Range(300,700);
		if(this.gameObject.name == "Main Camera") isPlayer = true;
		else isPlayer = false;
		grid = GridObjects.Grid;
		GridSize = GridObjects.GridSize;
		currentDir = direction.up;
		createSnake();
		StartCoroutine("moveTimer");
	}
	
	// Update is called once per frame
	void Update () {
		if(isPlayer){
			InputController();
		}
	}
	
	/// <summary>
	/// SnakeAlive is read after the move, so the move that kills the snake still runs; only the
	/// next one is not scheduled.
	/// </summary>
	IEnumerator moveTimer(){
		yield return new WaitForSeconds(GameSpeed);
		SnakeMove(currentDir);
		if(SnakeAlive) StartCoroutine("moveTimer");
	}
	
	void InputController(){
		
		// Turns are allowed only across the axis of the last move, so the head never reverses onto
		// its neck.
		if(lastDir == direction.left || lastDir == direction.right){
			if(Input.GetKeyDown(KeyCode.UpArrow)){
				currentDir = direction.up;
			}
			if(Input.GetKeyDown(KeyCode.DownArrow)){
				currentDir = direction.down;
			}
		}else if(lastDir == direction.up || lastDir == direction.down){
			if(Input.GetKeyDown(KeyCode.LeftArrow)){
				currentDir = direction.left;
			}
			if(Input.GetKeyDown(KeyCode.RightArrow)){
				currentDir = direction.right;
			}
		}
	}
	
	/// <summary>
	/// The body runs straight down from the head: a head at 450 gives 450, 420, ..., 270, so the
	/// starting direction, up, leads away from the neck.
	/// </summary>
	void createSnake(){
		myBody = new List<GameObject>();
		myBody.Add(grid[headPos]);
		myBody.Add(grid[headPos - GridSize]);
		myBody.Add(grid[headPos - (GridSize*2)]);
		myBody.Add(grid[headPos - (GridSize*3)]);
		myBody.Add(grid[headPos - (GridSize*4)]);
		myBody.Add(grid[headPos - (GridSize*5)]);
		myBody.Add(grid[headPos - (GridSize*6)]);
		
		// myBody must be set before this, as EnablePathfinding reads it in its own Start.
		gameObject.AddComponent<EnablePathfinding>();
	}
	
	void SnakeMove(direction dir){
		lastDir = dir;
		
		switch(dir){
			
			case direction.left:

				// Neighbour slot 0 is left, then right, up and down, in the order TileGO fills
				// them. The tail is freed before the test, so entering the cell it just left is no
				// hit; the head itself in the slot marks the grid edge.
				myBody[myBody.Count -1].SetActive(false);
				myBody.RemoveAt(myBody.Count -1);
					if(myBody[0].GetComponent<TileGO>().myNeighbors[0] == myBody[0]|| myBody[0].GetComponent<TileGO>().myNeighbors[0].activeSelf == true){
						SnakeDie();
					}
				myBody.Insert(0, myBody[0].GetComponent<TileGO>().myNeighbors[0]);
				
				break;
			
			case direction.right:
	
				myBody[myBody.Count-1].SetActive(false);
				myBody.RemoveAt(myBody.Count -1);
					if(myBody[0].GetComponent<TileGO>().myNeighbors[1]== myBody[0] || myBody[0].GetComponent<TileGO>().myNeighbors[1].activeSelf == true){
						SnakeDie();
					}
				myBody.Insert(0, myBody[0].GetComponent<TileGO>().myNeighbors[1]);
				
				break;
			
			case direction.up:
				
				myBody[myBody.Count-1].SetActive(false);
				myBody.RemoveAt(myBody.Count -1);
					if(myBody[0].GetComponent<TileGO>().myNeighbors[2] == myBody[0] || myBody[0].GetComponent<TileGO>().myNeighbors[2].activeSelf == true){
						SnakeDie();
					}
				myBody.Insert(0, myBody[0].GetComponent<TileGO>().myNeighbors[2]);
				
				break;
			
			case direction.down:
				
				myBody[myBody.Count-1].SetActive(false);
				myBody.RemoveAt(myBody.Count-1);
					if(myBody[0].GetComponent<TileGO>().myNeighbors[3] == myBody[0] || myBody[0].GetComponent<TileGO>().myNeighbors[3].activeSelf == true){
						SnakeDie();
					}
				myBody.Insert(0, myBody[0].GetComponent<TileGO>().myNeighbors[3]);
				
				break;
		}
		
		foreach(GameObject g in myBody){
			if(!g.activeSelf){
				g.SetActive(true);
			}
			if(isPlayer){
				if(g.renderer.material.color != Color.green){
					g.renderer.material.color = Color.green;
				}				
			}else{
				if(g.renderer.material.color != Color.yellow){
					g.renderer.material.color = Color.yellow;
				}
			}
		}
		
		// Drops the first path tile once the head stands on it, comparing x and y only; paths of
		// two or fewer tiles are left whole.
		if(!isPlayer && gameObject.GetComponent<EnablePathfinding>().currentPath.Count > 2){
			
			if((Vector2)myBody[0].transform.position == (Vector2)gameObject.GetComponent<EnablePathfinding>().currentPath[0].transform.position){
				gameObject.GetComponent<EnablePathfinding>().currentPath.RemoveAt(0);
			}
		}
	}
	
	void SnakeDie(){
		SnakeAlive = false;
		Debug.Log("snake dead!!!!");
	}
}
