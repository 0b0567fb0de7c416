using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds currentPath, a list of tiles leading from this snake's head toward the nearest food tile.
/// </summary>
public class EnablePathfinding : MonoBehaviour {
	
	private GameObject targetFood;
	public GameObject currentTarget;
	
	public List<GameObject> currentPath = new List<GameObject>();
	private List<GameObject> body;
	
	private GameObject currentParent;
	
	// Use this for initialization
	void Start () {
		// myBody is already filled here, because EnableSnake.createSnake adds this component only
		// after building the body.
		body = gameObject.GetComponent<EnableSnake>().myBody;
		currentTarget = findTarget();
		
		Search(gameObject.GetComponent<EnableSnake>().myBody[0], currentTarget);
	}
	
	// Update is called once per frame
	void Update () {
		
		body = gameObject.GetComponent<EnableSnake>().myBody;
		
		if(currentPath.Count > 0){
			foreach(GameObject g in currentPath.ToArray()){
				if(g.activeSelf){
					Search(gameObject.GetComponent<EnableSnake>().myBody[0], currentTarget);
				}
			}
		}
		
		if(gameObject.GetComponent<EnableSnake>().myBody[0] == currentTarget){
			currentTarget = findTarget();
			Search(gameObject.GetComponent<EnableSnake>().myBody[0], currentTarget);
		}
	}
	
	GameObject findTarget(){
		// AllFood must hold at least one tile, or this index throws.
		GameObject tempClosest = GridObjects.AllFood[0];
		// Food 100 or more units away never displaces the first entry.
		float tempDist = 100;
		
		foreach(GameObject g in GridObjects.AllFood){
			
			Debug.Log("snake body 0 " + body.Count);
			
			float dist = Vector2.Distance(body[0].transform.position, g.transform.position);
			
			Debug.Log("dist = " + dist);
			
			if(dist < tempDist){
				tempDist = dist;
				tempClosest = g;
			}
		}
		return tempClosest;
	}
	
	/// <summary>
	/// Greedy walk: each pass moves to a free neighbour that is closer in straight-line distance to
	/// End. On a dead end it steps back to currentParent, which remembers only one step and is
	/// Start at first, and a dead end there ends the walk. currentPath is planned anew from Start.
	/// </summary>
	public void Search(GameObject Start, GameObject End){
		GameObject currentTile = Start;
		currentParent = Start;
		List<GameObject> closedTiles = new List<GameObject>();
		List<GameObject> openTiles = new List<GameObject>();
	
		currentPath.Clear();
		currentPath.Add(currentTile);
		
		do{
			if(currentTile == End){
				break;
			}
			
			currentTile.renderer.material.color = Color.red;
			bool foundNewPath = false;
			
			Debug.Log("neighbors list = " + currentTile.GetComponent<TileGO>().myNeighbors);
			
			foreach(GameObject g in currentTile.GetComponent<TileGO>().myNeighbors){
				
				if(closedTiles.Contains(g)){
					continue;}
				
				// Active tiles are occupied, so they are closed without being queued.
				if(g.activeSelf){
					closedTiles.Add(g);
					continue;}
				
				openTiles.Add(g);
				
				// Later neighbours in the same pass compare against the tile just taken, not the
				// one the pass started from.
				if(Vector2.Distance(g.transform.position, End.transform.position) < Vector2.Distance(currentTile.transform.position, End.transform.position)){
					currentParent = currentTile;
					currentTile = g;
					foundNewPath = true;
					
				}else{
					closedTiles.Add(g);
				}
			}
			
			if(foundNewPath == false){
				if(currentTile == currentParent){
					break;}
				openTiles.Remove(currentTile);
				closedTiles.Add(currentTile);
				currentTile = currentParent;
			}else{
				currentPath.Add(currentTile);
				openTiles.Remove(currentTile);
				closedTiles.Add(currentTile);
			}			
		}while(openTiles.Count > 0);
	}
}
