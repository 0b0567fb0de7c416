/*
 * Keeps the current game's score and a combo multiplier and shows both on UI text. AddToGameScore
 * scales each award by the multiplier, raises it, restarts its 4-second window, lowers
 * GameManager.gameSpeed as the score passes thousand marks and plays a clip picked by the new
 * multiplier. FixedUpdate counts the window down, resets the multiplier when it runs out and
 * redraws all three texts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Player : MonoBehaviour {
	public int ThisGameScore;
	public int currentMultiplyer;
	int Level;
	int AllPointsScored;
	float multiplyTimer;
	int Highscore;
	
	public Text MuliplyerText;
	public Text ScoreText;
	public Text MultiplyTimerText;
	public AudioClip BasicBump;
	public AudioClip multiplyOne;
	public AudioClip multiplyTwo;
	public AudioClip multiplyThree;
	public AudioClip multiplyFour;
	public AudioClip multiplyFive;
	public AudioClip multiplySix;
	public AudioClip multiplySeven;
	public AudioClip multiplyEight;
	public AudioClip multiplyNine;
	public AudioClip multiplyTen;

	bool Playing;


	// Use this for initialization
	void Start () {
		if (Application.loadedLevel == 0) {
			Playing = false;
		} else {
			Playing = true;
			newGame ();
		}

	}
	
	void FixedUpdate () {
		if (multiplyTimer > 0) {
			multiplyTimer -= Time.deltaTime;
		} else {
			currentMultiplyer = 0;
		}
			if (currentMultiplyer > 0) {
			MuliplyerText.text = "x" + Mathf.Floor(currentMultiplyer);
				// The nested checks leave the color of the highest threshold passed: 6–10 blue,
				// 11–15 cyan, 16–20 yellow, above 20 red; 1–5 keeps whatever color was set last.
				if (currentMultiplyer>5) {
					MuliplyerText.color = Color.blue;
					if (currentMultiplyer > 10) {
						MuliplyerText.color = Color.cyan;
						if (currentMultiplyer > 15) {
							MuliplyerText.color = Color.yellow;
							if (currentMultiplyer > 20) {
							MuliplyerText.color = Color.red;
							}
						}
					}

				}
		
			}
 else {
				MuliplyerText.color = MuliplyerText.color;
			        MuliplyerText.text = "x" + 0;
			}
			    
			    ScoreText.text = "Score " + ThisGameScore;
				// Shows whole seconds left, so 3.7 reads "3"; once the timer goes negative the
				// text is cleared.
				if (multiplyTimer >= 0)
					MultiplyTimerText.text = Mathf.Floor (multiplyTimer).ToString (); else
						MultiplyTimerText.text = string.Empty;
			
			
	}


	
	public IEnumerator MultiplyerScale() {
		MuliplyerText.rectTransform.localScale = new Vector2(2,2);
		yield return new WaitForSeconds(0.2f);
		MuliplyerText.rectTransform.localScale = new Vector2(1,1);
	}
	public void newGame(){
		ThisGameScore = 0;
		currentMultiplyer = 0;
	}
	public void AddToGameScore(int addition) {
		StartCoroutine ("MultiplyerScale");
		// The multiplier is applied before it is raised: with multiplier 2, an addition of 10 adds
		// 10 × 3 = 30, and the multiplier then becomes 3.
		ThisGameScore += addition * (currentMultiplyer + 1);
		Multiplyer();
		// The checks run in rising order and later ones overwrite earlier ones, so a score of 3500
		// ends at .12.
		if(ThisGameScore > 1000)
		{
			GameManager.gameSpeed = .14f;
		}
		if(ThisGameScore > 2000)
		{
			GameManager.gameSpeed = .13f;
		}
		if(ThisGameScore > 3000)
		{
			GameManager.gameSpeed = .12f;
		}
		if(ThisGameScore > 4000)
		{
			GameManager.gameSpeed = .11f;
		}
		if(ThisGameScore > 5000)
		{
			GameManager.gameSpeed = .1f;
		}
		// Sees the already-raised multiplier, so the first hit in a chain plays multiplyOne and 10
		// or more falls back to multiplyNine.
		switch(currentMultiplyer)
		{
		case 0:
			audio.PlayOneShot(BasicBump);
			break;
		case 1:
			audio.PlayOneShot(multiplyOne);
			break;
		case 2:
			audio.PlayOneShot(multiplyTwo);
			break;
		case 3:
			audio.PlayOneShot(multiplyThree);
			break;
		case 4:
			audio.PlayOneShot(multiplyFour);
			break;
		case 5:
			audio.PlayOneShot(multiplyFive);
			break;
		case 6:
			audio.PlayOneShot(multiplySix);
			break;
		case 7:
			audio.PlayOneShot(multiplySeven);
			break;
		case 8:
			audio.PlayOneShot(multiplyEight);
			break;
		case 9:
			audio.PlayOneShot(multiplyNine);
			break;
		default:
			audio.PlayOneShot(multiplyNine);
			break;
		}
	}
	void Multiplyer()
	{
		multiplyTimer = 4f;
		currentMultiplyer++;

	}
}
