/*
 * Runs a timed catching round. Awake sets a 15-second timer (20 seconds from city 8 on), resets
 * the shared score increment, and starts three coroutines that restart themselves. StartSeconds
 * and StartMilliseconds start each other to count down in hundredths and update the label. At 0:0
 * they stop spawning and open the end popup with CollisonDetector's total. CharacterCreation drops
 * batches of characters and BombGenerator drops bombs, both pushed down harder in higher cities.
 * Escape resumes, leaves for the cities map from the end popup, or pauses.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class CatchingBallNavigation : MonoBehaviour {
	public GameObject character;
	public GameObject pausePopup;
	public GameObject Bomb;
	public Text timerLabel;

	public int seconds;
	public int milliseconds;

	private GameObject tempCharacter;
	private GameObject tempBomb;
	private Vector3 position;

	public static CatchingBallNavigation instance;
	public Canvas UICanvas;

	void Awake () 
	{
		if (!instance) 
		{
			instance = this;
		}
		// Keeps the screen awake for the whole round.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1.0f;

		#region timer
		if (RTS_GameManager.instance.GetSelectedCityID () < 8) {
			seconds = 15;
		} else {
			seconds = 20;
		}
		
		// Hundredths count down from 100 within each second.
		milliseconds = 100;

		#endregion

		CollisonDetector.instance.scoreToAdd = 0;

		#region instantiating objects
		StartCoroutine ("StartSeconds");
		// The integer Random.Range excludes its upper bound, so each batch has 1 to 5 characters.
		StartCoroutine ("CharacterCreation", Random.Range (1, 6));
		StartCoroutine ("BombGenerator");
		#endregion
	}

	void LateUpdate()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(pausePopup.activeSelf)
			{
				Resume();
			}
			else if(!pausePopup.activeSelf && CommonUI.instance.endPopup.activeSelf)
			{
				// When the end popup is open and the game is not paused, Escape leaves the round
				// instead of pausing.
				CommonUI.instance.LoadingCitiesMap();
			}
			else
			{
				Pause();
			}
		}
	}

	void Update()
	{
		if(CommonUI.instance.endPopup.activeSelf)
		{
			// The canvas is forced to overlay mode for as long as the end popup is open.
			UICanvas.renderMode = RenderMode.ScreenSpaceOverlay;
		}
	}

	#region timer code
	IEnumerator StartSeconds()
	{
		if (seconds != 0) { 
			StartCoroutine ("StartMilliseconds");
		}
		// Seconds drop right after the hundredths run starts, so a 15-second timer first shows
		// 14:99.
		seconds--;
		yield return new WaitForSeconds (1.0f);
	}

	IEnumerator StartMilliseconds()
	{
		milliseconds--;

		yield return new WaitForSeconds (0.01f);


		if (milliseconds == 0) {
			milliseconds = 100;
			StartCoroutine ("StartSeconds");
		} else {
			timerLabel.text = "" + seconds.ToString () + ":" + milliseconds.ToString ();
			StartCoroutine ("StartMilliseconds");
		}
		// The tick started just above has already counted down, so this fires when the last
		// second reaches 0:0.
		if (seconds <= 0 && milliseconds <= 0) {
			StopCoroutine ("StartSeconds");
			StopCoroutine ("CharacterCreation");
			StopCoroutine ("BombGenerator");
			timerLabel.text = "0:0";
			CollisonDetector.instance.StopAllCoroutines ();
			CommonUI.instance.OpenEndPopup(CollisonDetector.instance.totalScore);
		}
	}
	#endregion

	#region instantiating references
	IEnumerator CharacterCreation(int count)
	{
		for(int i = 0; i < count; i++)
		{
			position = new Vector3 (Random.Range (-8, 8), 7.0f, 0);
		    tempCharacter = Instantiate(character, position, Quaternion.identity) as GameObject;
			// The downward impulse is 3 times the city ID, so city 4 pushes with 12.
			tempCharacter.rigidbody2D.AddForce(-Vector2.up * 3.0f * RTS_GameManager.instance.GetSelectedCityID(), ForceMode2D.Impulse);
			yield return new WaitForSeconds(Random.Range(0.2f, 0.5f));
		}
		yield return new WaitForSeconds (Random.Range (0.3f, 1.0f));
		// The coroutine restarts under its own name, which lets the timer's
		// StopCoroutine("CharacterCreation") halt the chain.
		StartCoroutine ("CharacterCreation", Random.Range (1, 6));
	}

	IEnumerator BombGenerator()
	{
		yield return new WaitForSeconds (2.0f);
		position = new Vector3 (Random.Range (-8, 8), 7.0f, 0);
		tempBomb = Instantiate(Bomb, position, Quaternion.identity) as GameObject;
		tempBomb.rigidbody2D.AddForce(-Vector2.up * 3.0f * RTS_GameManager.instance.GetSelectedCityID(), ForceMode2D.Impulse);
		// The integer overload returns 3 every time, so with the 2-second lead-in a bomb appears
		// about every 5 seconds.
		yield return new WaitForSeconds (Random.Range (3, 4));
		StartCoroutine ("BombGenerator");
	}
	#endregion

	public void Pause()
	{
		// Pause and Resume switch only the canvas render mode; timeScale and the timer are left
		// running.
		UICanvas.renderMode = RenderMode.ScreenSpaceOverlay;
	}

	public void Resume()
	{
		UICanvas.renderMode = RenderMode.ScreenSpaceCamera;
	}
}
