/*
 * Runs a free-kick level: from a table of eight Match entries indexed by city ID minus one it
 * picks ball distance, defender count and keeper speed, then places ball, camera, defenders and
 * target and runs the countdown. The clock is two name-started coroutines taking turns:
 * StartMilliseconds counts 100 hundredths, then StartSeconds takes off a second. FreeKickSwipe_
 * and GoalTriggerEnter read and write its shared fields such as goal, oneScore, gameCounter and
 * score, and call its sound, target and score helpers. From city 5 the target sways sideways each
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FreeKick_Controller : MonoBehaviour {
	public static FreeKick_Controller instance;
	
	#region GameObjects
	/// <summary>
	/// One indicator per kick, green on a goal and red on a miss, indexed by gameCounter − 1.
	/// </summary>
	public GameObject[] DotsArray;
	public GameObject footballClone, mainCam, football, player, KeepersParent;
	public GameObject popUp, goals, target, hit;
	#endregion
	
	#region audios
	public AudioClip ballShotSound, postHitSound, bodyHitSound, hitTheTarget, missedSound, goalSound;
	#endregion
	
	#region lists
	public List<Sprite> myBackgrounds = new List<Sprite>();
	public List<Match>  matches = new List<Match> ();
	#endregion
	
	#region sprites
	public Sprite level71, level72, level81, level82;
	#endregion
	
	public Text text_AR, text_EN, timerLabel;
	public Image ImageIcon;
	public Sprite[] popUpImages;
	public Transform goalPos;

	/// <summary>
	/// goal is 1 once the current kick scores and is cleared by ReturnBall; score is the
	/// timer-based value a goal adds.
	/// </summary>
	public int currentCity, gameCounter, score, goal;
	public int freeKickMilliSeconds, freeKickSeconds;
	
	public float distance;	
	
	/// <summary>
	/// offset spaces defenders 1.5 apart; speed and delta drive the target sway in Update.
	/// </summary>
	private float offset = 1.5f;
	private float speed = 2.0f;
	private float delta = 6.0f;
	private GameObject tempTarget;
	private Vector3 startPos;
	/// <summary>
	/// Allows one goal award per kick; GoalTriggerEnter clears it and ReturnBall sets it again.
	/// </summary>
	public bool oneScore = true;
	public GameObject Arrow;

	void Awake () {
		// The clock starts here, before any kick, at 8 seconds and 100 hundredths.
		freeKickSeconds = 8;
		freeKickMilliSeconds = 100;
		StartCoroutine("StartSeconds");
	}

	// Use this for initialization
	void Start () {
		if (!instance)
			instance = this;
		#region patterns of all matches
		// Each level puts the ball 2 units farther back, from −5 to −19; list order is city order,
		// since lookups use city ID − 1.
		Match m1 = new Match ();
		m1.distance = -5;
		m1.defenders = 1;
		m1.speed = 3;
		Match m2 = new Match ();
		m2.distance = -7;
		m2.defenders = 2;
		m2.speed = 3.5f;
		Match m3 = new Match ();
		m3.distance = -9;
		m3.defenders = 1;
		m3.speed = 4;
		Match m4 = new Match ();
		m4.distance = -11;
		m4.defenders = 2;
		m4.speed = 4.5f;
		Match m5 = new Match ();
		m5.distance = -13;
		m5.defenders = 2;
		m5.speed = 5;
		Match m6 = new Match ();
		m6.distance = -15;
		m6.defenders = 3;
		m6.speed = 5.5f;
		Match m7 = new Match ();
		m7.distance = -17;
		m7.defenders = 2;
		m7.speed = 6;
		Match m8 = new Match ();
		m8.distance = -19;
		m8.defenders = 4;
		m8.speed = 6.5f;
		matches.Add (m1); 
		matches.Add (m2); 
		matches.Add (m3); 
		matches.Add (m4); 
		matches.Add (m5); 
		matches.Add (m6); 
		matches.Add (m7); 
		matches.Add (m8);
		#endregion
		SetupGame (currentCity);
		GenerateTarget ();
	}

	void Update () {
		// From city 5 the target sways around its spawn point: x = startPos.x + 6·sin(2t), a
		// 12-unit sweep repeating every π ≈ 3.14 s.
		if (RTS_GameManager.instance.GetSelectedCityID() >= 5) {
			Vector3 temp = startPos;
			temp.x += delta * Mathf.Sin (Time.time * speed);
			tempTarget.transform.position = temp;
		}
	}
	
	/// <summary>
	/// Restarts the hundredths countdown, then takes a second off; from 8 the label first shows
	/// 7:99, and a call at 0 only decrements, so the countdown stops there.
	/// </summary>
	IEnumerator StartSeconds () {
		if (freeKickSeconds != 0) {
			StopCoroutine("StartMilliseconds");
			StartCoroutine("StartMilliseconds");
		}
		freeKickSeconds--;
		yield return new WaitForSeconds(1);
	}

	/// <summary>
	/// Each step waits at least 0.01 s; at 0 it resets to 100 and hands over to StartSeconds,
	/// otherwise it refreshes label and score and repeats.
	/// </summary>
	IEnumerator StartMilliseconds () {
		freeKickMilliSeconds--;
		yield return new WaitForSeconds(0.01f);
		if (freeKickMilliSeconds == 0) {
			freeKickMilliSeconds = 100;
			StartCoroutine("StartSeconds");
		} else {	
			timerLabel.text = "" + freeKickSeconds + ":" + freeKickMilliSeconds;				
			// Example: 5 seconds and 50 hundredths in city 2 give (20·5 + 50)·(2 + 1) = 450.
			score = (20 * freeKickSeconds + freeKickMilliSeconds) * (1 + RTS_GameManager.instance.GetSelectedCityID());
			StartCoroutine("StartMilliseconds");
		}
		if (freeKickSeconds == 0 && freeKickMilliSeconds == 0)
		{
			score = 0;
			timerLabel.text = "0:0";
			// Ends the kick in flight too: its pending reset would restart the clock.
			FreeKickSwipe_.instance.StopAllCoroutines();
			FreeKickSwipe_.instance.canShoot = false;
			CommonUI.instance.OpenEndPopup(int.Parse(CommonUI.instance.score_txt.text));
		}
	}

	/// <summary>
	/// Spawns the target at z = 7 with random height 0.4–3.3; from city 5 it starts at x = 0 and
	/// Update sways it, below that x is random in ±5.6 and it stays put.
	/// </summary>
	public void GenerateTarget (){
		if (RTS_GameManager.instance.GetSelectedCityID() >= 5) {
			tempTarget = Instantiate (target, new Vector3 (0, Random.Range (0.4f, 3.3f), 7), Quaternion.identity) as GameObject;
		} else {
			tempTarget = Instantiate (target, new Vector3 (Random.Range (-5.6f, 5.6f), Random.Range (0.4f, 3.3f), 7), Quaternion.identity) as GameObject;
		}
		// Kept as the centre of the sway in Update.
		startPos = tempTarget.transform.position;
	}

	/// <summary>
	/// Puts the ball at the level's distance facing goalPos, the camera 3 above and 15 behind it,
	/// and the defender wall halfway to goal at a random x between the ball-to-post midpoints.
	/// </summary>
	public void SetupGame (int currentCity) {
		distance = matches [RTS_GameManager.instance.GetSelectedCityID () - 1].distance;
		footballClone = Instantiate (football, new Vector3 (0, -0.37f, distance), Quaternion.identity) as GameObject;
		footballClone.transform.LookAt (goalPos.transform.position);
		
		mainCam.transform.position = new Vector3 (footballClone.transform.position.x, footballClone.transform.position.y + 3, footballClone.transform.position.z - 15);
		float min = (footballClone.transform.position.x + GameObject.Find ("LPost").transform.position.x) / 2;
		float max = (footballClone.transform.position.x + GameObject.Find ("RPost").transform.position.x) / 2;
		
		float xpos = Random.Range (min, max);
		
		KeepersParent.transform.position = new Vector3 (xpos, 1.13f, (goalPos.transform.position.z + footballClone.transform.position.z) / 2);
		
		// Both loops act only at index city ID − 1, so for IDs 1–8 the defender code runs once.
		for (int j = 0; j < 8; j++)
		{
			if(j == RTS_GameManager.instance.GetSelectedCityID() - 1)
			{
				for (int i = 0; i < 8; i++) { 
				if (i == RTS_GameManager.instance.GetSelectedCityID () - 1) {
							if (matches [RTS_GameManager.instance.GetSelectedCityID () - 1].defenders % 2 != 0) {
								for (int q = 0; q < matches [RTS_GameManager.instance.GetSelectedCityID () - 1].defenders; q++) {			
									// Defenders spawn 1.5 apart from min + 4 and are parented to
									// KeepersParent keeping their world positions, so moving the
									// parent moves the whole wall.
									GameObject enemy = Instantiate (player, new Vector3 (min + 4 + q * offset, 1.13f, (goalPos.transform.position.z + footballClone.transform.position.z) / 2), Quaternion.identity) as GameObject;
								
									PlayerCustom (enemy);
									enemy.transform.SetParent (KeepersParent.transform);
								}	
								// An odd count shifts the wall left by 1.5·n/2: 3 defenders move
								// 2.25.
								float keepersTrans_x = offset * matches [RTS_GameManager.instance.GetSelectedCityID () - 1].defenders / 2;
								Vector3 keepersTrans = new Vector3 (KeepersParent.transform.position.x - keepersTrans_x, 1.13f, KeepersParent.transform.position.z);
								KeepersParent.transform.position = keepersTrans;
							} else {		
								for (int z = 0; z < matches [RTS_GameManager.instance.GetSelectedCityID () - 1].defenders; z++) {		
									GameObject enemy = Instantiate (player, new Vector3 (min + 4 + z * offset, 1.13f, (goalPos.transform.position.z + footballClone.transform.position.z) / 2), Quaternion.identity) as GameObject;								
									PlayerCustom (enemy);
									enemy.transform.SetParent (KeepersParent.transform);
								}
							
								// An even count shifts by 0.75·n/2: 2 defenders move 0.75, 4 move
								// 1.5.
								float keepersTrans_x = (offset / 2) * matches [RTS_GameManager.instance.GetSelectedCityID () - 1].defenders / 2;
				
								Vector3 keepersTrans = new Vector3 (KeepersParent.transform.position.x - keepersTrans_x, 1.13f, KeepersParent.transform.position.z);
								KeepersParent.transform.position = keepersTrans;
							}
						}
					}
			}
		}
	}
	
	public void UpdateScore (int scoreToAdd) {
		
		// The on-screen text is the running total; it is parsed, increased and written back before
		// CommonUI gets the new value.
		CommonUI.instance.score_txt.text = (int.Parse (CommonUI.instance.score_txt.text) + scoreToAdd).ToString ();
		
		CommonUI.instance.UpdatingScore (int.Parse (CommonUI.instance.score_txt.text));
	}

	public void PlayerCustom(GameObject player) {
		// Cities 7 and 8 get a sprite by teamID 1 or 2; every other case uses myBackgrounds at
		// city ID − 1.
		if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID() == 7) {
			player.GetComponent<SpriteRenderer>().sprite = level71;
		} else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID() == 7) {
			player.GetComponent<SpriteRenderer>().sprite = level72;
		} else if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID() == 8) {
			player.GetComponent<SpriteRenderer>().sprite = level81;
		} else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID() == 8) {
			player.GetComponent<SpriteRenderer>().sprite = level82;
		} else {
			player.GetComponent<SpriteRenderer>().sprite = myBackgrounds[RTS_GameManager.instance.GetSelectedCityID () - 1];
		}
	}

	public void PlayOneShotAudio(AudioClip sound) {
		Camera.main.audio.PlayOneShot(sound);
	}
}
