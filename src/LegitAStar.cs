/*
 * Steers this object toward a target point on an open plane, with no grid. From the current tile
 * it scores up to four axis neighbours, and each frame pickBestMove steps to the lowest-scoring
 * open one and appends it to path. Once the chosen tile is the target, move walks path one point
 * per second, then picks a new random target and plans again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LegitAStar : MonoBehaviour {
	
	public List<tileInPath> closedTiles; // public for testing
	public List<tileInPath> openTiles;
	
	private List<Vector2> path;
	
	private Vector2 headPos;
	private Vector2 target;
	
	private tileInPath Parent;
	
	private int pathIndex;
	
	private bool moving;
	
	private Vector2 direction;
	private bool value;
	
	// Use this for initialization
	void Start () {
		
		headPos = Vector2.zero;
		target = new Vector2(10,10);
		
		beginNewPath();
		
	}
	
	void beginNewPath(){
		closedTiles = new List<tileInPath>();
		path = new List<Vector2>();
		path.Add(gameObject.transform.position);
		pathIndex = 0;
		
		Parent = new tileInPath();
		Parent.myPosition = gameObject.transform.position;
		// headPos stays zero, so each score adds the distance to the target and the distance to
		// the origin.
		Parent.CalcF(target, headPos);
		adjacentTiles(Parent);
	}
	
	// Update is called once per frame
	void Update () {
		
		// moving keeps the coroutine from being started again on later frames while the walk runs.
		if(Parent != null && Parent.position == target && !moving){
			StartCoroutine("move");
			moving = true;
			Debug.Log("path found");
		}
		
		if(openTiles != null && openTiles.Count > 1){ 
			pickBestMove();	
		}
	}
	
	IEnumerator move(){
		Debug.Log("moving!");
		gameObject.transform.position = path[pathIndex];
		pathIndex++;
		yield return new WaitForSeconds(1);
		if((Vector2)gameObject.transform.position != target){
			StartCoroutine("move");
		}else{
			moving = false;
			// Integer Random.Range excludes its upper bound, so each coordinate is -10..9.
			target = new Vector2(Random.Range(-10,10),Random.Range(-10,10));
			beginNewPath();
		}
	}
	
	void pickBestMove(){
		
		float currentMinScore = Parent.Score;
		tileInPath NextParent = Parent;
		
		// A tile is kept only if it beats Parent and every earlier pick; one that fails to beat
		// the running best goes to closedTiles, so adjacentTiles won't offer that position again.
		// If none beats Parent, Parent stays and its position is added to path again.
		foreach(tileInPath t in openTiles){
			if(t.Score < currentMinScore){
				currentMinScore = t.Score;
				NextParent = t;
			}else{
				closedTiles.Add(t);
			}
		}
		
		Parent = NextParent;
		path.Add(Parent.myPosition);
		
		if(Parent.myPosition != target){
			adjacentTiles(Parent);
		}		
	}
	
	public List<tileInPath> adjacentTiles(tileInPath parent){
		Debug.Log("parent pos = " + Parent.myPosition);
		Debug.Log("yes sirr");
		openTiles = new List<tileInPath>();
		// i 1..4 gives left, right, up, down; continue inside the switch moves on to the next i,
		// so a closed position adds no tile.
		for(int i = 1; i < 5; i++){
			
			Debug.Log("in loop");
			
			tileInPath step = new tileInPath();
			switch(i){
				case 1:
					direction = new Vector2(parent.position.x - 1, parent.position.y);
					if (closedTiles.Exists(t => t.myPosition == direction)) continue;
					step.myPosition = direction;
					step.myParent = parent;
					step.CalcF(target, headPos);
					openTiles.Add(step);
					break;
				case 2: 
					direction = new Vector2(parent.position.x +1, parent.position.y);
					if (closedTiles.Exists(t => t.myPosition == direction)) continue;
					step.myPosition = direction;
					step.myParent = parent;
					step.CalcF(target, headPos);
					openTiles.Add(step);
					break;
				case 3:
					direction = new Vector2(parent.position.x, parent.position.y +1);
					if (closedTiles.Exists(t => t.myPosition == direction)) continue;
					step.myPosition = direction;
					step.myParent = parent;
					step.CalcF(target, headPos);
					openTiles.Add(step);
					break;
				case 4:
					direction = new Vector2(parent.position.x, parent.position.y -1);
					if (closedTiles.Exists(t => t.myPosition == direction)) continue;
					step.myPosition = direction;
					step.myParent = parent;
					step.CalcF(target, headPos);
					openTiles.Add(step);
					break;
			}
		}
		return openTiles;
	}
}

public class tileInPath{
	
	public float Score;	
	public Vector2 position;
	
	private tileInPath parentSpot;
	
	public Vector2 myPosition{
		get{return position;}
		set{position = value;}
	}
	
	public tileInPath myParent{
		get{return parentSpot;}
		set{parentSpot = value;}
	}
	
	/// <summary>
	/// Example: position (3,4), target (10,10), head at the origin gives 9.22 + 5 = 14.22.
	/// </summary>
	public void CalcF (Vector2 target, Vector2 head){
		Score = Vector2.Distance(target, position) + Vector2.Distance(head, position);
	}
}
