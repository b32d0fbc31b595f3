/*
 * Runs one timed round of the goalie mini-game. Awake reads the selected city's difficulty for the
 * player's team and gives the matching sprites to the ball, shooter, goalie and power-up prefabs.
 * init then starts the countdown chain and the AddingBalls spawner, and other scripts call
 * AddScore, StreakTest and UpdatingBar through Instance. When the countdown clears Game,
 * AddingBalls stops spawning, waits for balls to leave GamePanel and opens the end popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class TinyGoalieManager : MonoBehaviour {
	
	public RectTransform MyCanvas;
	public RectTransform MyJoyStick;
	
	public LevelItem[] cities_MN;
	public LevelItem[] cities_RM;
	
	/// <summary>
	/// Assigned in Start rather than in Awake.
	/// </summary>
	public static TinyGoalieManager Instance;
	
	public GameObject Ball;
	public GameObject BallPool;
	public GameObject PowerUp;
	public GameObject PowerUpPool;
	public GameObject PlayerPool;
	public GameObject Player;
	public GameObject GamePanel;
	public GameObject Goalie;
	public GameObject Goal;
	
	public List<Sprite> PowerUpList = new List<Sprite>();
	public List<Sprite> GoalieList = new List<Sprite>();
	public List<Sprite> SidePlayerList = new List<Sprite>();
	public List<Sprite> BallList = new List<Sprite>();
	public List<Sprite> PlayerUpList = new List<Sprite>();
	public List<Sprite> BallMovingList = new List<Sprite>();
	
	public List<GameObject> PoolList = new List<GameObject>();
	
	public bool Game = true;
	
	/// <summary>
	/// Set in Awake from the selected city's LevelItem. It scales the timer bonus, spawn timing,
	/// catch bonus and goalie speed.
	/// </summary>
	public int Difficulty;
	public int Multiplication = 1;
	
	public float MultiplierBarRatio;
	
	public Vector3 Position;
	
	public Image Bar;
	
	public Text Score_Text;
	public Text Timer_Text;
	public Text MultiplicationText;
	
	public Text tetst;
	
	/// <summary>
	/// Countdown state: whole seconds plus hundredths, driven by StartSeconds and
	/// StartMilliseconds.
	/// </summary>
	private float tinygoalieSeconds;
	private float tinygoalieMilliSeconds;
	
	public int Score;
	
	public int streak;
	public int topstreak;

	void Awake()
	{
		// Runs in Awake so the prefab sprites are set before init spawns anything.
		IdentifyingDifficulty();
	}

	// Use this for initialization
	void Start () {
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Instance = this;
		
		init ();
	}
	
	public void Reload ()
	{
		init();
	}
	
	
	
	public void init()
	{
		Time.timeScale = 1;
		Game = true;
		
		// The round lasts 15 seconds on top of the Awake bonus.
		tinygoalieSeconds += 15f;
		// With Difficulty 3, the Awake bonus of 6 plus 15 starts the countdown at 21 s, and each
		// second is counted as 100 hundredths.
		tinygoalieMilliSeconds = 100f;
		
		Position = new Vector3(10f,0f,0f);		
			
		StartCoroutine("AddingBalls");
		
		UpdatingBar ();
		
		StartCoroutine("StartMilliseconds");
	}
	
	void IdentifyingDifficulty()
	{
		// NEW ONE  To DiplayCorresponding sprites
		if (RTS_GameManager.instance.teamID == 1)
		{
			// If no index matches, Difficulty keeps its current value.
			for (int i = 0;i < cities_RM.Length;i++)
			{
				// City IDs are 1-based, while the array is 0-based.
				if (i == RTS_GameManager.instance.GetSelectedCityID()-1)
				{
					Difficulty = cities_RM[i].Difficulty;
				}
			}
			
			DisplayingSprites(false);
		}
		
		else if (RTS_GameManager.instance.teamID == 2)
		{
			for (int i = 0;i < cities_MN.Length;i++)
			{
				if (i == RTS_GameManager.instance.GetSelectedCityID()-1)
				{
					Difficulty = cities_MN[i].Difficulty;
				}
			}
			
			DisplayingSprites(true);
		}
		
		// NEW ONE  To Increase difficulty according to City ID
		
		tinygoalieSeconds += (Difficulty*2);
	}
	
	
	void DisplayingSprites(bool isTeam2)
	{
		// Sprite lists are indexed by Difficulty - 1, so each list needs at least spriteIndex + 1
		// entries. For team 2 the 7 check runs before the 6 check: Difficulty 8 maps to 9 and
		// Difficulty 7 maps to 7. For the other team, index 7 becomes 8.
		int spriteIndex = Difficulty-1;
		
		
		if (isTeam2)
		{
			if (spriteIndex == 7)
			{
				spriteIndex = 9;
			}
			if (spriteIndex == 6)
			{
				spriteIndex = 7;
			}
			
			
			Ball.GetComponent<BallScript>().WithShadow = BallMovingList[spriteIndex];
			Ball.GetComponent<BallScript>().NoShadow = BallList[spriteIndex];
			
			Player.GetComponent<ShoterScript>().Sideway = SidePlayerList[spriteIndex];
			Player.GetComponent<ShoterScript>().FrontWay = PlayerUpList[spriteIndex];
			
			
			Goalie.GetComponent<PlayerControl>().DisplayS = GoalieList[spriteIndex];
			
			PowerUp.GetComponent<PowerUpScript>().DisplayS = PowerUpList[spriteIndex];
		}
		
		else
		{
			
			
			if (spriteIndex == 7)
			{
				spriteIndex = 8;
			}
			
			Ball.GetComponent<BallScript>().WithShadow = BallMovingList[spriteIndex];
			Ball.GetComponent<BallScript>().NoShadow = BallList[spriteIndex];
			
			Player.GetComponent<ShoterScript>().Sideway = SidePlayerList[spriteIndex];
			Player.GetComponent<ShoterScript>().FrontWay = PlayerUpList[spriteIndex];
			
			
			Goalie.GetComponent<PlayerControl>().DisplayS = GoalieList[spriteIndex];
			
			PowerUp.GetComponent<PowerUpScript>().DisplayS = PowerUpList[spriteIndex];
		}
		
	}


	public void AddScore(int s)
	{
		// Score never drops below zero. With Score 20, AddScore(-30) sets it to 0.
		if (Score+s >= 0)
		{
			Score += s;
		}
		else
		{
			Score = 0;
		}
		
		Score_Text.text = Score+string.Empty;
		
		// Only gains trigger the goal's StartChanging; zero or negative amounts just update the
		// label.
		if (s > 0)
		{
			Goal.GetComponent<GoalScript>().StartChanging();
		}
		
		else if (s < 0)
		{
			
		}
	}
	
	
	/// <summary>
	/// Takes off one second and restarts StartMilliseconds for the next one. One second later it
	/// ends the round if both counters are spent.
	/// </summary>
	IEnumerator StartSeconds()
	{
		if (tinygoalieSeconds != 0)
		{
			StopCoroutine("StartMilliseconds");
			StartCoroutine("StartMilliseconds");
		}
		
		tinygoalieSeconds -= 1;
		
		yield return new WaitForSeconds(1);
		
		if (tinygoalieSeconds <= 0 && tinygoalieMilliSeconds <= 0)
		{
			Game = false;
			StopCoroutine("StartMilliseconds");
			Timer_Text.text = "0:0";
	
		}
		
	}
	
	/// <summary>
	/// Each call takes off one hundredth, waits, and then either hands over to StartSeconds or
	/// starts itself again, so the countdown is a chain of short coroutines.
	/// </summary>
	IEnumerator StartMilliseconds()
	{
		tinygoalieMilliSeconds -= 1f;
	
		yield return new WaitForSeconds(0.01f);
		// At zero hundredths, a second ticks over while any are left; otherwise the label updates
		// and the loop goes on every 0.01 s.
		if (tinygoalieMilliSeconds == 0 && tinygoalieSeconds > 0)
		{
			tinygoalieMilliSeconds = 100f;
			StartCoroutine("StartSeconds");
		}
		else if (tinygoalieMilliSeconds > 0)
		{
			Timer_Text.text = ""+tinygoalieSeconds + ":"+tinygoalieMilliSeconds;
			StartCoroutine("StartMilliseconds");
		}
		
		// This check follows the branches, so reaching 0 seconds and 0 hundredths together also
		// ends the round here.
		if (tinygoalieSeconds <= 0 && tinygoalieMilliSeconds <= 0)
		{
			Game = false;
			Timer_Text.text = "0:0";
		}	
	}
	
	
	IEnumerator AddingBalls()
	{
		// Alternates over delays under 0.5 s: every other one is stretched to 0.75 s.
		int once = 0;
		
		
		while (Game)
		{
			
			GameObject ball;
			
			//Creates New Ball if there is no Pool
			if (PoolList.Count == 0)
			{				
				ball = Instantiate(Ball) as GameObject;
				
				ball.transform.SetParent(GamePanel.transform);
				ball.transform.localPosition = Position;
			}
			
			//Uses a Ball from the pool
			else
			{
				// Takes and removes the oldest pooled ball, then resets it at the spawn point.
				Transform pooledBall = PoolList[0].transform;
				PoolList.RemoveAt(0);
				
				
				if (pooledBall != null)
				{	
					pooledBall.localPosition = Position;
					pooledBall.GetComponent<BallScript>().Reset ();
				}
				
				ball = pooledBall.gameObject;				
			}
			
			//Give the ball a time for score
			
			float negativeWait = (float)streak/(16 - RTS_GameManager.instance.GetSelectedCityID());
			if (streak >= 16 - RTS_GameManager.instance.GetSelectedCityID())
			{
				negativeWait = 1;
			}
			
			// The upper bound shrinks from 2 * Difficulty/16 toward Difficulty/16 as negativeWait
			// rises.
			float WaitTimetop = Difficulty/16f + (1f-negativeWait)*Difficulty/16f; 
			float WaitTimebot = Difficulty/16f;
			
			
			float negativeWaitBot = (float)streak/(16 - RTS_GameManager.instance.GetSelectedCityID());
			// Once streak reaches 32 minus the city ID, the value is forced to 2. After the
			// decrement it is 1, and the lower bound becomes Difficulty/32.
			if (streak >= 32 - RTS_GameManager.instance.GetSelectedCityID())
			{
				negativeWaitBot = 2;
			}
			negativeWaitBot--;
			
			if(negativeWaitBot > 0)
			{
				WaitTimebot = Difficulty/32f + (1f-negativeWaitBot)*Difficulty/32f;
			}
			

			// The top bound never falls below Difficulty/16 and the bottom never exceeds it, so
			// the range stays ordered.
			WaitTimetop = Random.Range (WaitTimebot,WaitTimetop);
			
			if (ball != null)
			{
				// The ball stores the same delay computed next, before any 0.75 s stretch.
				// PlayerControl compares it with 1.2 for its bonus.
				ball.GetComponent<BallScript>().timeScoreAdding = WaitTimetop + (9f-Difficulty)/8f - negativeWait*((Difficulty/10f)-(Difficulty/16f));
			}
			
			// With Difficulty 8, streak 0 and a pick of 0.75, the delay is 0.75 + 0.125 = 0.875 s.
			float thetime = WaitTimetop + (9f-Difficulty)/8f - negativeWait*((Difficulty/10f)-(Difficulty/16f));
			
			if (thetime < 0.5f)
			{
				if (once == 0)
				{
					thetime = 0.75f;
					once++;
				}
				else
				{
					once = 0;
				}
			}
			
			yield return new WaitForSeconds(thetime);
			
			tetst.text = "Creating";
			
		}
		
		tetst.text = "End Creating";
		
		int timertest = 0;
		
		// After the round, checks up to 10 times, 0.2 s apart, for a ball still directly under
		// GamePanel.
		while (GamePanel.transform.FindChild("Ball(Clone)") && timertest < 10)
		{		
			yield return new WaitForSeconds(0.2f);
			
			tetst.text = "Looping "+timertest;
			
			timertest++;
		}		
		
		// ballsLeft is only 0 or 1. It records whether any ball remains and adds one extra second
		// if so.
		int ballsLeft = 0;
		
		if (GamePanel.transform.FindChild("Ball(Clone)"))
		{
			ballsLeft++;
		}
		
		if (ballsLeft != 0)
		{	
			yield return new WaitForSeconds(1);
		}
		
		tetst.text = "Finished. Number of Ball(Clone) = "+ballsLeft;
		
		// Opens the end screen with the final score, then stops every coroutine on this manager,
		// including the timer chain and BarLerp.
		CommonUI.instance.OpenEndPopup(Score);
		
		StopAllCoroutines();
	}
	
	public void StreakTest()
	{
		if (streak == 0)
		{
			topstreak = 0;
		}
		
		// Every fourth catch adds streak*5, so the 4th gives 20 and the 8th gives 40. Streak 0
		// also passes this check, adding 0 and playing the streak display.
		if (streak%4 == 0)
		{
			AddScore(streak*5);
			
			Goalie.GetComponent<PlayerControl>().StartingDisplayStreak();
		}
	}
	
	public void UpdatingBar()
	{
		// A full bar is used up here: it resets to 0 and spawns one power-up at the goalie's x
		// with a random y in -2.5..2.5.
		if (MultiplierBarRatio >= 1)
		{
			MultiplierBarRatio = 0;
			
			Vector3 powerUpPosition = new Vector3(Goalie.transform.localPosition.x,Random.Range(-2.5f,2.5f),0.1f);
			if (PowerUpPool.transform.childCount == 0)
			{			
				
				GameObject newPowerUp = Instantiate(PowerUp) as GameObject;
				
				newPowerUp.transform.parent = Instance.GamePanel.transform;
				
				newPowerUp.transform.localPosition = powerUpPosition;
				
				newPowerUp.GetComponent<PowerUpScript>().pool = PowerUpPool;
				newPowerUp.GetComponent<PowerUpScript>().GamePanel = GamePanel;
				
				newPowerUp.GetComponent<PowerUpScript>().reset ();
				
				
				
			}
			
			else
			{
				// Finds the pooled child by name and reactivates it before reset.
				Transform pooledPowerUp =  PowerUpPool.transform.FindChild("PowerUp(Clone)");
				
				
				
				pooledPowerUp.gameObject.SetActive(true);
				
				pooledPowerUp.parent = Instance.GamePanel.transform;
				
				pooledPowerUp.localPosition = powerUpPosition;
				
				
				
				pooledPowerUp.GetComponent<PowerUpScript>().reset ();
			}
		}
		
		MultiplicationText.text = "X"+Multiplication;
		StopCoroutine("BarLerp");
		StartCoroutine("BarLerp");
	}
	
	IEnumerator BarLerp ()
	{
		
			// A lower target snaps the fill down at once. A higher target is approached by 0.01
			// every 0.1 s, so a 0.2 rise takes about 2 s.
			if (Bar.fillAmount > MultiplierBarRatio)
			{
 	    		Bar.fillAmount = MultiplierBarRatio;
			}
		
			while (Bar.fillAmount <= MultiplierBarRatio)
			{
 	    		Bar.fillAmount += 0.01f;
				yield return new WaitForSeconds(0.1f);	
			}
	}
}
