using UnityEngine;

public class individualFood : MonoBehaviour {
	public GameObject ScriptBox;

	void Update () {
	Debug.Log ("Hello");
	}

	/// <summary>
	/// Runs every physics step while something overlaps; the message to ScriptBox is sent only
	/// when the food is eaten.
	/// </summary>
	void OnTriggerStay2D (Collider2D other) {
		// Eating counts only when the collider sits exactly on the food's cell, not on a partial
		// overlap.
		if((Vector2)other.gameObject.transform.position == (Vector2)this.gameObject.transform.position) {
			Debug.Log("saw trigger enter");
		ScriptBox.SendMessage("SnakeAteFood",SendMessageOptions.RequireReceiver);
		// The food jumps to a random cell from 0 to 19 on each axis, since the integer
		// Random.Range excludes its upper bound.
		transform.position = new Vector2(Random.Range(0, 20), Random.Range(0, 20));
		if(other.gameObject.tag == "Snake")
		{
			Debug.Log("the player at me!");
			other.gameObject.SendMessage("AteEgg", SendMessageOptions.RequireReceiver);
		}
			
		if(other.gameObject.tag == "Snake")
		{
				Debug.Log("sending add segment message");
			other.gameObject.SendMessage("AddSegment",SendMessageOptions.RequireReceiver);
			other.gameObject.SendMessage("restartPath",SendMessageOptions.RequireReceiver);
		}
		}
	}
}
