using UnityEngine;
using System.Collections.Generic;

public class TileGO : MonoBehaviour {
	
	public int myIndex;
	public Vector2 myPos;
	
	public List<GameObject> myNeighbors = new List<GameObject>();
	
	// Use this for initialization
	
	void Start () {
		myPos = gameObject.transform.position;
	}
	
	/// <summary>
	/// Fills myNeighbors in the fixed order left, right, up, down, and EnableSnake indexes 0..3 by
	/// that order. Where a step would leave the grid, the tile itself stands in: at the ends of
	/// a row for left and right, at the first and last rows for down and up.
	/// </summary>
	public void findNeighbors(){
		
		if(myIndex % GridObjects.GridSize > 0){
			myNeighbors.Add(GridObjects.Grid[myIndex -1]); // left
		} else{
			myNeighbors.Add(GridObjects.Grid[myIndex]);
		}
		
		if(myIndex % GridObjects.GridSize < GridObjects.GridSize - 1){
			myNeighbors.Add(GridObjects.Grid[myIndex +1]); // right
		}else{
			myNeighbors.Add(GridObjects.Grid[myIndex]);
		}
		
		if(myIndex < GridObjects.Grid.Count - GridObjects.GridSize){
			myNeighbors.Add(GridObjects.Grid[myIndex + GridObjects.GridSize]); // up
		}else{
			myNeighbors.Add(GridObjects.Grid[myIndex]);
		}
		
		if(myIndex >= GridObjects.GridSize){
			myNeighbors.Add(GridObjects.Grid[myIndex - GridObjects.GridSize]); // down
		}else{
			myNeighbors.Add(GridObjects.Grid[myIndex]);
		}
		
	}
	
	public List<GameObject> returnNeighbors (GameObject currentTile){
		return currentTile.GetComponent<TileGO>().myNeighbors;
	}
	
	/// <summary>
	/// myPos is set in Start, so it is zero before then.
	/// </summary>
	public float fScore(Vector2 SnakeHead, Vector2 Food){ // score for player = dist from food + dist  from snakehead
		
		float headDist = Vector2.Distance(myPos, SnakeHead);
		float foodDist = Vector2.Distance(myPos, Food);
		
		float score = foodDist + headDist;
		return score;
	}
	
	/// <summary>
	/// Only red changes the colour; any other argument is ignored.
	/// </summary>
	public void Change(Color color){
		if(color == Color.red){
			gameObject.renderer.material.color = Color.red;
		}
	}
}
