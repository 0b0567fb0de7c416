/*
 * Runs a five-tile snake on GameBrain's 20 by 20 grid, drawn by flipping tile colours between
 * white and green. CreateSnake lays the body downward from the grid's centre index, and MoveSnake
 * then steps every 0.2 seconds by restarting itself with whatever direction is current.
 * randomDirection sets that direction every five seconds after a five-second delay, and also
 * whenever a move is blocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SnakeBrain : MonoBehaviour {
	
	int snakeHead;
	int GridHeight;
	int GridWidth;
	
	List<GameObject> SnakeTiles = new List<GameObject>();
	List<GameObject> Grid =  new List<GameObject>();
	
	private enum Move{Up, Down, Left, Right};
	private Move currentMove = Move.Right;
	


	void Start () {
		GridWidth = GameBrain.gridWidth;
		GridHeight = GameBrain.gridHeight;
		
		if(GameBrain.Grid != null){
			Grid = GameBrain.Grid;
			CreateSnake();
		}else{
			Debug.Log("Grid is null");	
		}
		
		InvokeRepeating("randomDirection", 5, 5);
		StartCoroutine("MoveSnake", currentMove);
	}
	
	void Update () {
		
	}
	
	void randomDirection(){
	
		// Integer Random.Range excludes 5, so cases 1 to 4 each get a quarter of the picks.
		int randDir = Random.Range(1,5);
		
		switch(randDir){
			case 1:
				currentMove = Move.Up;
				break;
			case 2:
				currentMove = Move.Down;
				break;
			case 3:
				currentMove = Move.Left;
				break;
			case 4:
				currentMove = Move.Right;
				break;
		}
	}
	
	void SnakeLogic(){

	}
	
	void CreateSnake(){
		// With 400 tiles the head index is 200, row 10 column 0; the body tiles are 180, 160, 140
		// and 120, each one row lower.
		snakeHead = Grid.Count / 2;
		changeTile(Grid[snakeHead]);
		SnakeTiles.Add(Grid[snakeHead]);
		
		for(int i = 1; i < 5; i++){
			SnakeTiles.Add(Grid[((Grid.Count / 2) - (GridWidth * i))]);
			changeTile(SnakeTiles[i]);
			SnakeTiles[i].gameObject.name = "this is tile " + i;
		}
	}
	
	void changeTile(GameObject tile){
		// Only white and green swap; other colours, such as the red food tile, are left as they
		// are.
		if(tile.gameObject.renderer.material.color == Color.white){
			tile.gameObject.renderer.material.color = Color.green;
		}else if(tile.gameObject.renderer.material.color == Color.green){
			tile.gameObject.renderer.material.color = Color.white;
		}
	}
	
	IEnumerator MoveSnake(Move moveDirection){

		switch(moveDirection){
			case Move.Up:
				// Centres sit at n + 0.5, so the head stops on the outer rows: at y 19.5 it can't
				// go up, and at y 0.5 it can't go down. Its neck blocks it as the edge does.
				if(Grid[snakeHead].transform.position.y < GridHeight - 1 && Grid[snakeHead + GridWidth] != SnakeTiles[1]){
					snakeHead = (snakeHead + GridWidth);
					changeTile(Grid[snakeHead]);
					SnakeTiles.Insert(0,Grid[snakeHead]);
					// The tail is flipped by changeTile before RemoveAt, since after that the list
					// no longer holds it.
					changeTile(SnakeTiles[SnakeTiles.Count - 1]);
					SnakeTiles.RemoveAt(SnakeTiles.Count - 1);
				}else{
					randomDirection();
				}
			break;
			case Move.Down:
				if(Grid[snakeHead].transform.position.y > 1 && Grid[snakeHead - GridWidth] != SnakeTiles[1]){
					snakeHead = (snakeHead - GridWidth);
					changeTile(Grid[snakeHead]);
					SnakeTiles.Insert(0,Grid[snakeHead]);
					changeTile(SnakeTiles[SnakeTiles.Count - 1]);
					SnakeTiles.RemoveAt(SnakeTiles.Count -1);
				}else{
					Debug.Log("I know its out of range");
					randomDirection();
				}
			break;
			case Move.Left:
				// Same bounds on x: from column 0 (x 0.5) it can't go left and from column 19 it
				// can't go right, so ±1 never wraps into the next row.
				if(Grid[snakeHead].transform.position.x > 1 && Grid[snakeHead - 1] != SnakeTiles[1]){
					snakeHead -= 1;
					changeTile(Grid[snakeHead]);
					SnakeTiles.Insert(0, Grid[snakeHead]);
					changeTile(SnakeTiles[SnakeTiles.Count -1]);
					SnakeTiles.RemoveAt(SnakeTiles.Count -1);
				}else{
					randomDirection();
				}
			break;
			case Move.Right:
				if(Grid[snakeHead].transform.position.x < GridWidth - 1 && Grid[snakeHead + 1] != SnakeTiles[1]){
				snakeHead += 1;
					changeTile(Grid[snakeHead]);
					SnakeTiles.Insert(0,Grid[snakeHead]);
					changeTile(SnakeTiles[SnakeTiles.Count -1]);
					SnakeTiles.RemoveAt(SnakeTiles.Count -1);
				}else{
					randomDirection();
				}
			break;
		}
		
		yield return new WaitForSeconds(0.2f);
		Debug.Log("Snake tiles contains " + SnakeTiles.Count);
		// currentMove is read when the next run starts, so a direction set by randomDirection
		// takes effect on the following step.
		StartCoroutine("MoveSnake", currentMove);
		Debug.Log("move Again");
	}
}
