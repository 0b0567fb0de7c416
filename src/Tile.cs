/*
 * Holds one grid cell's data for path searching: its position, walkability, path flag, distances
 * from the snake's head and from a target, and a score. range and FindScore both read
 * tilePosition, not myPosition.
 */
using UnityEngine;
using System;
[System.Serializable]
public class Tile {
	public Vector2 myPosition;
	Vector2 position;
	bool _isPath;
	public bool inRange;
	public int myScore;
	int distanceFH = 100;
	int distanceFT= 100;
	bool isWalkable = true;
	void Update() {
		Debug.Log ("Im null");
	}

	public Vector2 tilePosition {
		get {
			return position;
		} set {
			position = value;
		}
	}

	public int DistanceFromHead {
		get{
			return distanceFH;
		} set {
			distanceFH = value;
		}
	}

	public int DistanceFromTarget{
		get {
			return distanceFT;
		} set {
			distanceFT = value;
		}
	}
	
	public bool Walkable {
		get {
			return isWalkable;
		}
		set {
			isWalkable = value;
		}
	}
	
	
	public bool isPath {
		get{
			return _isPath;
		} set {
			_isPath = value;
		}
	}
	
	/// <summary>
	/// True only at a Euclidean distance of exactly 1: a side neighbour on integer coordinates, not
	/// a diagonal (about 1.41).
	/// </summary>
	public bool range(Vector2 headPos)
	{
		float distance = Vector2.Distance (tilePosition, headPos);
		if (distance == 1) {
			return true;
		}
		return false;
	}

	public int FindScore(Vector2 target, Vector2 head)
	{
		// Each distance is the sum of the absolute x and y differences: (1,-1) from the head gives 2.
		float headDistance = Mathf.Abs(tilePosition.x - head.x) + Mathf.Abs(tilePosition.y - head.y);
		int fromHead = Mathf.FloorToInt (headDistance);
		
		float targetDistance = Mathf.Abs (tilePosition.x - target.x) + Mathf.Abs (tilePosition.y - target.y);
		int fromTarget = Mathf.FloorToInt (targetDistance);
		
		// Example: tile (2,3), head (2,2), target (5,3) gives 1 + 3 = 4; the sum is also kept in
		// myScore.
		myScore = fromHead + fromTarget;
		return myScore;
	}
	
}
