/*
 * Runs one catapult round. It spawns a plank layout chosen from the team and city in
 * RTS_GameManager, counts balls and targets, and ends the round with a score popup. Start spawns
 * the layout, and five seconds later AddingScripts attaches collision components to the tagged
 * objects. RemoveBallIcon is called once per shot and DecreaseCharacterNumber once per target
 * lost. When either counter runs out, OpeningEndPopup starts: it strips the ball controls, awards
 * a bonus for unused balls when targets were cleared first, and opens the end popup. Update fades
 * the completion panel in while canvasAlpha is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AngryFan_Controller : MonoBehaviour {
	/// <summary>
	/// Only the first controller to run Awake becomes instance; later ones leave it unchanged.
	/// </summary>
	public static AngryFan_Controller instance;
	public GameObject[] citiesPlanks;
	public GameObject[] ballsLeft;
	public GameObject cityCompletePanel;
	public GameObject ballexplosionObject;

	public GameObject plank71;
	public GameObject plank72;
	public GameObject plank81;
	public GameObject plank82;

	public GameObject system;

	public int currentScore;
	public int numberOfTargets;
	public int ballsRemaining;

	public bool addingNewScore;

	public Rigidbody2D catapult;

	private GameObject tempproj;
	private GameObject currentPlank;

	private bool gameStarted;
	private bool canvasAlpha;

	public AudioClip extraScoreSound;

	void Awake()
	{
		ballsRemaining = 5;
		// The target count equals the selected city ID, so city 3 needs three targets cleared.
		numberOfTargets = RTS_GameManager.instance.GetSelectedCityID();
		if (!instance) 
		{
			instance = this;
		}
		// Resets timeScale to 1 so that physics and WaitForSeconds in this scene run at normal
		// speed.
		Time.timeScale = 1.0f;
	}

	void Start () 
	{
		// Cities 7 and 8 have one prefab per team. Every other city indexes citiesPlanks by ID
		// minus one, so city 3 uses citiesPlanks[2]. All layouts spawn at the same position.
		if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID () == 7) {
			currentPlank = Instantiate (plank71, new Vector3 (23.0f, -0.72f, 0.0f), Quaternion.identity) as GameObject;
		} else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID () == 7) {
			currentPlank = Instantiate (plank72, new Vector3 (23.0f, -0.72f, 0.0f), Quaternion.identity) as GameObject;
		}  else if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID () == 8) {
			currentPlank = Instantiate (plank81, new Vector3 (23.0f, -0.72f, 0.0f), Quaternion.identity) as GameObject;
		}  else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID () == 8) {
			currentPlank = Instantiate (plank82, new Vector3 (23.0f, -0.72f, 0.0f), Quaternion.identity) as GameObject;
		} else {
			currentPlank = Instantiate (citiesPlanks [RTS_GameManager.instance.GetSelectedCityID () - 1], new Vector3 (23.0f, -0.72f, 0.0f), Quaternion.identity) as GameObject;
		}
		// Until AddingScripts finishes its five-second wait, hits run none of the PlankCollision,
		// TargetPlayer or OtherElements handling.
		StartCoroutine ("AddingScripts");
		currentScore = 0;
	}

	IEnumerator AddingScripts()
	{
		yield return new WaitForSeconds (5.0f);
		// Only objects carrying these tags at this moment get components; anything spawned later
		// gets none.
		GameObject[] planks = GameObject.FindGameObjectsWithTag("Plank");
		foreach (GameObject plank in planks) {
			plank.AddComponent<PlankCollision>();
		}
		GameObject[] players = GameObject.FindGameObjectsWithTag("Damager");
		foreach (GameObject player in players) {
			player.AddComponent<TargetPlayer>();
		}
		GameObject[] cones = GameObject.FindGameObjectsWithTag("Cone");
		foreach (GameObject cone in cones) {
			cone.AddComponent<OtherElements>();
		}
		GameObject[] nets = GameObject.FindGameObjectsWithTag("Net");
		foreach (GameObject net in nets) {
			net.AddComponent<OtherElements>();
		}
	}

	/// <summary>
	/// Called per shot: arms the next waiting ball at index ballsRemaining - 2 before decrementing;
	/// with one ball left, or every target down, there is nothing to arm.
	/// </summary>
	public void RemoveBallIcon()
	{
		// The boundary collider is re-enabled on every shot, whether or not a ball is armed.
		ItemsScript.instance.boundary.GetComponent<BoxCollider2D> ().enabled = true;
			// Trace with five balls: the first shot arms ballsLeft[3] and leaves four; the shot
			// made with two remaining arms ballsLeft[0].
			if (ballsRemaining > 1 && numberOfTargets > 0) {
				ballsLeft [ballsRemaining - 2].GetComponent<Animation> ().Play ();
				ballsLeft [ballsRemaining - 2].GetComponent<CircleCollider2D>().enabled = true;
				ballsLeft [ballsRemaining - 2].GetComponent<CircleCollider2D>().radius = 1.8f;
				ballsLeft [ballsRemaining - 2].GetComponent<BallController>().enabled = true;
				ballsLeft [ballsRemaining - 2].AddComponent<AngryFan_PlayerController> ();
			}
		ballsRemaining --;
		// The last ball was used with targets still standing, so the round ends with no bonus
		// loop.
		if (ballsRemaining == 0 && numberOfTargets != 0) {
			addingNewScore = false;
			StartCoroutine ("OpeningEndPopup");
		}
	}

	public void DecreaseCharacterNumber()
	{
		numberOfTargets --;
		// Clearing the last target with balls in hand turns on the bonus loop in OpeningEndPopup.
		// With no balls left, RemoveBallIcon has already started the end, which starts over here.
		if (numberOfTargets <= 0 && ballsRemaining == 0) {
			cityCompletePanel.SetActive (true);
			canvasAlpha = true;
			addingNewScore = false;
			StopCoroutine ("OpeningEndPopup");
			StartCoroutine ("OpeningEndPopup");
		} else if(numberOfTargets <= 0 && ballsRemaining != 0) {
			cityCompletePanel.SetActive (true);
			canvasAlpha = true;
			// Setting this flag makes OpeningEndPopup pay 20 points for each ball still waiting.
			addingNewScore = true;
			StartCoroutine ("OpeningEndPopup");
		}
	}

	void DisablingColliders()
	{
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		foreach(GameObject ball in balls)
		{
			Destroy(ball.GetComponent<CircleCollider2D>());
		}
	}

	void Update()
	{
		if(canvasAlpha)
		{
			// Alpha climbs by 0.01 each frame, so it goes from 0 to 1 over about 100 frames.
			cityCompletePanel.GetComponent<CanvasGroup>().alpha += 0.01f;
		}
		if(!canvasAlpha)
		{
			// Holding alpha at zero while the flag is off makes every later fade start from
			// transparent.
			cityCompletePanel.GetComponent<CanvasGroup>().alpha = 0;
		}
	}

	IEnumerator OpeningEndPopup()
	{
		// Trajectory preview dots are cleared before the popup.
		GameObject[] gameobjects = GameObject.FindGameObjectsWithTag("TrajectoryDot");
		foreach(GameObject gameobject in gameobjects)
		{
			Destroy(gameobject);
		}
		// Slots 0 to 3 are visited, so ballsLeft needs at least four entries. Null slots are
		// skipped.
		for(int i = 0; i <= 3; i++)
		{
			if(ballsLeft[i] != null)
			{
				Destroy(ballsLeft[i].GetComponent<SpringJoint2D>());
				Destroy(ballsLeft[i].GetComponent<BallController>());
				Destroy(ballsLeft[i].GetComponent<AngryFan_PlayerController>());
			}
		}
		if (addingNewScore) {
			yield return new WaitForSeconds (1.0f);
			// Each remaining ball pays +20, one second apart. With two balls left, 40 points
			// arrive over about three seconds, and the popup opens one second later.
			for (int i = 0; i < ballsRemaining; i++) {
				yield return new WaitForSeconds (1.0f);
				PlayOneShotAudio (extraScoreSound, 0.5f);
				GameObject tempParticle = Instantiate (ItemsScript.instance.scoreParticle, ballsLeft [i].transform.position + new Vector3 (0, 3.0f, 0), Quaternion.identity) as GameObject;
				tempParticle.GetComponentInChildren<Text> ().text = "+20";
				tempParticle.GetComponent<Canvas> ().worldCamera = Camera.main;
				UpdateScore (20);
				Destroy (tempParticle, 1.0f);
			}
		} else {
			yield return new WaitForSeconds (2.0f);
		}
		yield return new WaitForSeconds(1.0f);
		// Colliders are removed from every "Ball" object so that nothing scores after the total is
		// handed to the popup.
		DisablingColliders();
		CommonUI.instance.OpenEndPopup (currentScore);
		// Clearing canvasAlpha makes Update hold the panel at zero alpha from the next frame.
		canvasAlpha = false;
		cityCompletePanel.SetActive(false);
	}

	public void UpdateScore(int scoreToAdd)
	{
		currentScore = currentScore + scoreToAdd;
		// CommonUI receives the running total, not the increment.
		CommonUI.instance.UpdatingScore(currentScore);
	}

	public void PausingGame()
	{
		// Camera follow, zoom and flash are toggled only when the tournament ID is 5.
		if (RTS_GameManager.instance.tournamentID == 5) {
			Camera.main.GetComponent<CameraZoom>().enabled = false;
			Camera.main.GetComponent<ProjectileFollow>().enabled = false;
			Camera.main.GetComponent<CameraFlash>().enabled = false;
		}
	}

	public void ResumingGame()
	{
		if (RTS_GameManager.instance.tournamentID == 5) {
			Camera.main.GetComponent<CameraZoom>().enabled = true;
			Camera.main.GetComponent<ProjectileFollow>().enabled = true;
			Camera.main.GetComponent<CameraFlash>().enabled = true;
		}
	}

	private void PlayOneShotAudio(AudioClip sound, float volume = 1)
	{
		audio.PlayOneShot(sound, volume);
	}

}
