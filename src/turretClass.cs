/*
 * Runs a grid hazard that hurts the snake by sending HurtSnake to PlayerHead. OnEnable picks a
 * kind and FindTarget starts it: a wall turret jumps to a random cell and fixes a laser along x or
 * y, a spinner turns in place, and tracker and random kinds steer a crosshair, then fire a missile
 * and pick again. FixedUpdate hit-tests the active kind each physics step; when the head reaches
 * the turret's cell, DestroyMe deactivates it. PlayerHead must be set before FixedUpdate runs.
 */
using UnityEngine;
using System.Collections;

public class turretClass : MonoBehaviour {

	public GameObject PlayerHead;
	GameObject crosshair;
	LineRenderer line;
	bool Firing;
	GameObject myMissile;
	Type myType;
	public AudioClip SpinnerAudio;
	public AudioClip WallAudio;
	public AudioClip[] DestroyTurretClips;
	bool turretDead;
	Vector2 fireTarget;
	Vector2 WallSpot;
	Vector2 endLazer;
	bool done;
	enum Type{
		tracker,
		random,
		wall,
		spinner
	}
	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Runs before OnEnable, so line and the hidden child "missile" exist before the first
	/// FindTarget.
	/// </summary>
	void Awake () {
		line = GetComponent<LineRenderer>();
		myMissile = transform.FindChild("missile").gameObject;
		myMissile.SetActive (false);
	}
	void OnEnable () {
		turretDead = false;
		// Integer Random.Range excludes the upper bound, so ranType is 11 to 19: 11–15 makes a
		// spinner and 16–19 a wall.
		int ranType = Random.Range(11, 20);
		gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
		if (ranType > 10 && ranType <= 15) {
						crosshair = transform.FindChild ("crosshair").gameObject;
						crosshair.SetActive (false);
						myType = Type.spinner;
						audio.clip = SpinnerAudio;
						audio.Play ();
				} else if (ranType > 15 && ranType <= 20) {
						crosshair = transform.FindChild ("crosshair").gameObject;
						crosshair.SetActive (false);
						audio.clip = WallAudio;
						audio.Play ();
						myType = Type.wall;
				} 
		FindTarget ();
		}

	void OnDisable () {
	
	}
	public void BeginFiring (GameObject playerHead) {
		line.SetWidth (.15f, .15f);
		PlayerHead = playerHead;
		FindTarget ();

	}

	void FindTarget () {
		switch (myType) {
		case Type.tracker:
			// Aims at an integer offset of -3 to 2 on each axis around the head.
			Vector2 fireSpot = new Vector2 (PlayerHead.transform.position.x + Random.Range(-3, 3), PlayerHead.transform.position.y + Random.Range(-3, 3));
			StartCoroutine("moveCrossHair", fireSpot);
			break;
		case Type.random:
			randomMove ();
			break;
		case Type.wall:
			SetWallPos();
			break;
		case Type.spinner:
			SpinnerMove();
			break;
		}
	}

	/// <summary>
	/// Shows the missile at the target for one second with Firing set, which FixedUpdate reads to
	/// draw the line and test body parts; it then parks the missile at (-10,-10) and calls
	/// FindTarget, so the cycle repeats.
	/// </summary>
	IEnumerator shootingMissile(Vector2 FireTarget) {
		Debug.Log ("firing");
		if (!gameObject.activeSelf) {
			yield return null;
		}
		myMissile.SetActive(true);
		myMissile.transform.position = FireTarget;
		Firing = true;
		yield return new WaitForSeconds (1);
		Firing = false; done = false;
			myMissile.SetActive (false);
		myMissile.transform.position = new Vector2 (-10, -10);
		FindTarget ();
	}

	void randomMove () {
		Vector2 fireSpot = new Vector2(Random.Range(0, AStarGrid.Size), Random.Range(0, AStarGrid.Size));
		StartCoroutine("moveCrossHair", fireSpot);
	}

	void SetWallPos () {
		gameObject.renderer.material.color = Color.yellow;
		Debug.Log ("ran wall position");
		float xORy = Random.value;
		float lazerDistance = Random.Range (5, 15);
		WallSpot =  new Vector2(Random.Range(0, AStarGrid.Size), Random.Range(0, AStarGrid.Size));
		// Below .5 the laser runs along x, otherwise along y; the end is offset by -10 to 9 cells
		// and shifted back by 10 once if it reaches 0 or Size, e.g. x 3 with offset -7 gives -4,
		// then 6.
		if(xORy < .5)
		{
			endLazer = new Vector2((WallSpot.x + Random.Range(-10, 10)), WallSpot.y);
			if (endLazer.x <= 0) {
				endLazer = new Vector2(endLazer.x + 10, endLazer.y);
			}
			if (endLazer.x >= AStarGrid.Size) {
				endLazer = new Vector2(endLazer.x - 10, endLazer.y);
			}

		} else {
			endLazer = new Vector2(WallSpot.x, WallSpot.y + Random.Range(-10, 10));
			if (endLazer.y <= 0) {
				endLazer = new Vector2(endLazer.x, endLazer.y + 10);
			}
			if (endLazer.y >= AStarGrid.Size) {
				endLazer = new Vector2(endLazer.x, endLazer.y - 10);
			}
		}
		gameObject.transform.position = WallSpot;


	}
	void SpinnerMove () {
		gameObject.renderer.material.color = Color.magenta;
		line.enabled = true;
	}

	void FixedUpdate() {
		if(!GameManager.endGame && !turretDead) {
						if (myType == Type.random || myType == Type.tracker) {
								line.SetPosition (0, (Vector2)gameObject.transform.position);
								line.SetPosition (1, (Vector2)crosshair.transform.position);
								if (Firing) {
										line.enabled = true;
				// done is cleared after every body part, so each part within 0.2 of the crosshair
				// can send its own HurtSnake in the same step.
				foreach(GameObject bodyPart in PlayerHead.GetComponent<GameManager>().SnakeBody)
				{
					if(Vector2.Distance(bodyPart.transform.position, crosshair.transform.position) < .2f && !done)
					{
						PlayerHead.SendMessage("HurtSnake", bodyPart, SendMessageOptions.RequireReceiver);
						done = true;
					} done = false;
				}
								} else {
										line.enabled = false;
								}
						} else if (myType == Type.wall) {
					// Offset from start to end; it gives the ray's direction and, through its
					// length, its reach, so only the laser segment is tested.
					Vector2 lazer = (endLazer - WallSpot);
			Debug.DrawRay(transform.position, lazer);
					RaycastHit2D hit = Physics2D.Raycast (transform.position, lazer, lazer.magnitude);
					if (hit.collider != null && hit.collider.gameObject.tag == "Snake") {
						Debug.Log("saw snake");
						PlayerHead.SendMessage("HurtSnake", hit.collider.gameObject, SendMessageOptions.RequireReceiver);
				}
					line.SetPosition (0, Vector2.zero);
					line.SetPosition (1, lazer);

					if(!line.enabled)
					{
						line.enabled = true;
					}

						} else if (myType == Type.spinner) {
								// Turns one degree about z per physics step and tests a 2-unit ray
								// along the turret's up axis.
								gameObject.transform.Rotate(Vector3.forward);
						Debug.DrawRay(transform.position, transform.up);
						RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.up, 2);
						if (hit.collider != null && hit.collider.gameObject.tag == "Snake") {
							PlayerHead.SendMessage("HurtSnake", hit.collider.gameObject, SendMessageOptions.RequireReceiver);
						}
						line.SetPosition (0, Vector2.zero);
								line.SetPosition (1,  Vector2.up *2);
						} 
		// Unity's Vector2 == allows a tiny float error; turretDead then skips this whole block, so
		// DestroyMe starts only once.
		if(gameObject.activeSelf && (Vector2)PlayerHead.transform.position == (Vector2)gameObject.transform.position)
		{
			turretDead = true;
			StartCoroutine ("DestroyMe");
		}
		}

	}
	IEnumerator DestroyMe() {
		gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, 2);
		// Picks any clip in the array at half volume; the array must hold at least one clip.
		audio.PlayOneShot(DestroyTurretClips[Random.Range(0, DestroyTurretClips.Length)], .5f);
		yield return new WaitForSeconds(1);
		gameObject.SetActive (false);
		gameObject.transform.position = new Vector2 (-10, -10);
		audio.volume = 1;
	}

	IEnumerator moveCrossHair (Vector2 fireSpot) {
		if(!gameObject.activeSelf) yield return null;
		switch (myType) {
		case Type.random:
			// Each step moves the crosshair by fireSpot minus its scaled position, fires when it
			// comes within 0.2 of the head or the spot, and otherwise waits a fixed step and
			// starts a new moveCrossHair to continue.
			crosshair.transform.Translate(fireSpot - (Vector2)(crosshair.transform.position * Time.deltaTime));
			if (Vector2.Distance(crosshair.transform.position, PlayerHead.transform.position) < .2f) {
				StartCoroutine("shootingMissile", fireSpot);
				yield return null;
			} else if (Vector2.Distance(crosshair.transform.position, fireSpot) < .2f) {
				StartCoroutine("shootingMissile", fireSpot);
				yield return null;
			} else {
				yield return new WaitForFixedUpdate();
				StartCoroutine("moveCrossHair", fireSpot);
			}
			break;
		case Type.tracker:
			// Closes a Time.deltaTime fraction of the remaining gap each step, e.g. 2% at 0.02 s,
			// and fires within 0.2 of the spot.
			crosshair.transform.position = Vector2.Lerp(crosshair.transform.position, fireSpot, Time.deltaTime);
			if (Vector2.Distance(crosshair.transform.position, fireSpot) < .2f) {
					StartCoroutine("shootingMissile", fireSpot);
					yield return null; } else
			{
				yield return new WaitForFixedUpdate();
				StartCoroutine("moveCrossHair", fireSpot);
			}
			break;
		case Type.wall:
			yield return null;
			break;
		case Type.spinner:
			yield return null;
			break;
		}
	}
	IEnumerator FireAgain(){
		yield return new WaitForSeconds(5);
		FindTarget ();
	}
	void ExplodeMissile()
	{

	}

}
