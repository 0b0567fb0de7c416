/*
 * Builds a 20 by 20 grid in Awake, before any Start runs, so SnakeBrain finds Grid filled; the
 * index is row*20+column and tile centres sit at n+0.5. Start picks a random food index and Update
 * repaints that tile red every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBrain : MonoBehaviour {
	
	public static List<GameObject> Grid = new List<GameObject>();
	public static int gridHeight = 20;
	public static int gridWidth = 20;
	public static int FoodGridPos; 
	
	public GameObject tilePrefab;
	
	
	void Awake(){
		Grid.Clear();
		for(int i = 0; i < gridHeight; i++){
			for(int j = 0; j < gridWidth; j++){
				Vector2 newPos = new Vector2(0.5f + j, 0.5f + i);
				GameObject tile = ((GameObject)Instantiate(tilePrefab, newPos, Quaternion.identity));
				tile.gameObject.renderer.material.color = Color.white;
				Grid.Add(tile);
			}
		}
	}
	
	
	void Start () {
		SpawnFood();
	}
	
	// Update is called once per frame
	void Update () {
		Grid[FoodGridPos].gameObject.renderer.material.color = Color.red;
	}
	
	void SpawnFood(){
		FoodGridPos = Random.Range(0, Grid.Count);
	}
}
