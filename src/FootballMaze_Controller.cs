/*
 * Runs a round. A coroutine keeps spawning rows from pools and fills their slots through a
 * weighted random pick that shifts after each choice. A countdown made of chained coroutines
 * raises the score on every hundredth tick, and coins add more. GameOver stops coroutines, ground
 * scrolling and row movement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FootballMaze_Controller : MonoBehaviour {

	public static FootballMaze_Controller instance;
	public Levels[] cities_MN;
	public Levels[] cities_RM;

	public List<Sprite> coin = new List<Sprite>();
	/// <summary>
	/// Six weights, one per obj prefab index, set per city in Start and adjusted by
	/// selectingObject.
	/// </summary>
	List<float>weights = new List<float>();
	public List<GameObject> obj = new List<GameObject>();
	public List<Sprite> bonus = new List<Sprite>();
	public List<Sprite> barrier = new List<Sprite>();
	public List<Sprite> cone = new List<Sprite>();
	public List<GameObject> myPowerUps = new List<GameObject>();
	public List<GameObject> grounds = new List<GameObject>();
	float score =0.1f;
	int item;
	public GameObject spwanPosition;
	public GameObject ObstaclesParent;
	public GameObject powerUpsPool;
	
	public GameObject Pool;

	public Text timerLabel;
	int footballmazeSeconds;
	int footballmazeMilliSeconds;
	float totalTimeElapsed;

	public bool spawnPowerUp=true;
	public bool isGameOver;
	public bool canInstantiate = true;

	public Transform tempSpawnPosition;

	public FootBallMaze_PlayerControl playerController;


	/// <summary>
	/// Sets the timer to 9 seconds and 100 hundredths and starts counting down before Start runs.
	/// </summary>
	void Awake () {
		Time.timeScale = 1;
		footballmazeSeconds = 9;
		footballmazeMilliSeconds = 100;
		StartCoroutine ("StartSeconds");
	}
	// Use this for initialization
	void Start () {
		
		if (!instance) {
			instance = this;
		}

		for (int i = 0; i < grounds.Count; i++) {
			grounds[i].GetComponent<FootballMaze_GroundControl>().enabled = true;
		}

		// Example for city 3: 46, 14, 10, 14, 14, 20. At city 1 the last weight is 0.
		weights.Add (50 - (RTS_GameManager.instance.GetSelectedCityID() - 1) * 2);
		weights.Add (15 - (RTS_GameManager.instance.GetSelectedCityID() - 1) * 0.5f);
		weights.Add (10);
		weights.Add (10 + (RTS_GameManager.instance.GetSelectedCityID() - 1) * 2);
		weights.Add (10 + (RTS_GameManager.instance.GetSelectedCityID() - 1) * 2);
		weights.Add ((RTS_GameManager.instance.GetSelectedCityID() - 1) * 10);

		StartCoroutine ("CreatingTheMap");
	}
	
	// Update is called once per frame
	void Update () {

		if (isGameOver) {
			return;
		}
		CommonUI.instance.gamePopup.transform.FindChild ("timer").GetComponent<Text> ().text = footballmazeSeconds.ToString () + ":" + footballmazeMilliSeconds.ToString ();

		CommonUI.instance.score_txt.text = ( (int) score).ToString();
		
	}

	IEnumerator CreatingTheMap () {
		while (!isGameOver)	{
			// Reuses a row from powerUpsPool, or creates one, and places it ahead of the player at
			// z 53.
			GameObject objectholder = PoolFunction (powerUpsPool, spwanPosition);
			objectholder.transform.position = new Vector3 (0 , 1.58f, 53);
			objectholder.transform.parent = ObstaclesParent.transform;
			objectholder.GetComponent<FootBallMaze_PowerUp>().reset();

			if (RTS_GameManager.instance.GetSelectedCityID() <= 4) {
				// The spawn delay grows with the city: 0.75 s plus city/20, or city/10 from city 5.
				yield return new WaitForSeconds (0.75f + ( RTS_GameManager.instance.GetSelectedCityID()/20f));
			}else {
				yield return new WaitForSeconds (0.75f + ( RTS_GameManager.instance.GetSelectedCityID()/10f));					
			}


		}
	}

	/// <summary>
	/// Returns the row and each slot's item to their pools, inactive, so PoolFunction can find them
	/// again by name.
	/// </summary>
	public IEnumerator RemoveMap (GameObject go) {
		go.transform.parent = powerUpsPool.transform;
		myPowerUps.Remove (go);
		foreach (Transform child in go.transform) {
			if (child.childCount != 0)	{
				child.GetChild(0).gameObject.SetActive (false);
				child.GetChild (0).SetParent (Pool.transform);
			}
		}
		go.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.0f);
	}

	/// <summary>
	/// A roulette pick. The chosen index loses 2/city weight and every other index gains 0.5/city,
	/// so repeats become less likely. Example at city 1 (total 95): a draw of 0.6 gives 57, which
	/// passes 50 but not 65, so index 1 is chosen; its 15 drops to 13 and the rest rise by 0.5.
	/// </summary>
	public int selectingObject () {
		float totalWeight = 0.0f;
		
		for (int i = 0; i < weights.Count; i++) {
			totalWeight += weights [i];
		}
		
		float randomNumber = Random.Range (0.0f, 1.0f) * totalWeight;
		
		totalWeight = 0;
		
		
		for (int i = 0; i < weights.Count; i++) {
			totalWeight += weights [i];
			if (randomNumber < totalWeight) {
				for (int j = 0; j < weights.Count; j++) {
					if (j == i) {
						weights [j] -= 2f / RTS_GameManager.instance.GetSelectedCityID();
						
					} else {
						weights [j] += 0.5f / RTS_GameManager.instance.GetSelectedCityID();
					}
				}
				return i;
			}
		}
		
		// Random.Range with floats can return the maximum, so the draw can equal the total and
		// fall through to this.
		return weights.Count - 1;
	}

	public void UpdateScore (int scoreToAdd) {
		score += scoreToAdd;
		CommonUI.instance.score_txt.text = score.ToString ();
	}

	/// <summary>
	/// Each call takes off one second and starts a fresh chain of hundredth ticks.
	/// </summary>
	IEnumerator StartSeconds () {
		if (footballmazeSeconds != 0) {
			StopCoroutine ("StartMilliseconds");
			StartCoroutine ("StartMilliseconds");
		} 
		footballmazeSeconds--;
		yield return new WaitForSeconds (1.0f);
	}

	IEnumerator StartMilliseconds () {
		footballmazeMilliSeconds--;
		yield return new WaitForSeconds (0.01f);
		totalTimeElapsed++; 
		// Below the required score each tick adds 0.2 + 0.15 × city (0.5 at city 2). Above it the
		// gain shrinks as score grows, plus city/9.
		if (score < RTS_GameManager.instance.GetRequiredScore ()) {
						score += (0.2f + (0.15f * RTS_GameManager.instance.GetSelectedCityID ()));
				} else {
						score += ((RTS_GameManager.instance.GetRequiredScore () / score) * 0.09f + (RTS_GameManager.instance.GetSelectedCityID () / 9f));
				}



		// After 100 ticks the hundredths reset and the next second begins; otherwise this
		// coroutine chains itself.
		if (footballmazeMilliSeconds == 0) {
			footballmazeMilliSeconds = 100;
			StartCoroutine ("StartSeconds");
		} else {
			timerLabel.text = footballmazeSeconds.ToString () + ":" + footballmazeMilliSeconds.ToString ();
			StartCoroutine ("StartMilliseconds");
		}

		if (footballmazeSeconds <= 0 && footballmazeMilliSeconds <= 0) {
			StopAllCoroutines ();
			timerLabel.text = "0:0";
			CommonUI.instance.OpenEndPopup( int.Parse(CommonUI.instance.score_txt.text) );
			GameOver ();
		}
	}

	public void GameOver (){
		// Stopping all coroutines also ends the map spawner and the timer chain.
		StopAllCoroutines ();
		for (int i = 0; i < grounds.Count; i++) {
			grounds [i].GetComponent<FootballMaze_GroundControl>().enabled = false;
		}
		isGameOver = true;
		foreach (Transform child in ObstaclesParent.transform) {
			if (child.GetComponent<FootBallMaze_PowerUp>()) {
				child.GetComponent<FootBallMaze_PowerUp>().enabled = false;	
			}

		}
	}

	public void CoinCollected () {
		score += 10 * RTS_GameManager.instance.GetSelectedCityID();
		CommonUI.instance.score_txt.text = (( int ) score).ToString();
	}
	public void BalloonCollected () {
		footballmazeSeconds++;

	}
	/// <summary>
	/// Finds a pooled copy by the "(Clone)" suffix that Instantiate adds. A fresh instance is not
	/// reset here; a reused one is reactivated, detached, moved to the origin and its fade
	/// restarted.
	/// </summary>
	public GameObject PoolFunction (GameObject Pool, GameObject InstanceG)	{
		if (Pool.transform.FindChild(InstanceG.name + "(Clone)") == null) {
			return (GameObject) Instantiate (InstanceG);
		}
		GameObject temp = Pool.transform.FindChild(InstanceG.name + "(Clone)").gameObject;
		temp.SetActive (true);
		temp.transform.SetParent (null);
		temp.transform.position = Vector3.zero;
		if (temp.GetComponent<FadingInScript>()) {
			temp.GetComponent<FadingInScript>().reset();
		}
		return temp;
	}
	


}
