/*
 * Builds a 30 by 30 grid with a TileGO on each tile, indexed row*30+column so that ±30 steps one
 * row and ±1 one column.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridObjects : MonoBehaviour {
	
	public GameObject Tile;
	public static List<GameObject> Grid = new List<GameObject>();
	public static int GridSize = 30;
	public static List<GameObject> AllFood = new List<GameObject>();
	
	// Use this for initialization
	void Awake () {
		Grid.Clear();
		AllFood.Clear();
		
		for(int x = 0; x < GridSize; x++){
			for(int y = 0; y < GridSize; y++){
				GameObject child = ((GameObject)Instantiate(Tile, new Vector2(y, x), Quaternion.identity));
				child.AddComponent<TileGO>();
				Grid.Add(child);
				child.GetComponent<TileGO>().myIndex = Grid.Count -1;
			}
		}
		// Neighbours are linked only once every tile is in Grid, since findNeighbors reads other
		// indices. Each tile gets the message before it is deactivated, and inactive marks a free
		// cell.
		foreach(GameObject g in Grid){
			g.SendMessage("findNeighbors", SendMessageOptions.DontRequireReceiver);
			g.SetActive(false);
		}
		PlaceFood();
		
	}
		
	void PlaceFood(){
		
		GameObject newFood = Grid[Random.Range(0,Grid.Count)];
		
		if(newFood.activeSelf == true){
			PlaceFood();
		} 
		
		newFood.GetComponent<TileGO>().Change(Color.red);
		
		AllFood.Add(newFood);
	}
	
	public static void moveFood(GameObject food){
		food.transform.position = new Vector2(Random.Range(0,GridSize), Random.Range(0,GridSize));
	}
}
