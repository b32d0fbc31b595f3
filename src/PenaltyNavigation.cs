/*
 * Runs a five-round penalty mini game: each round a countdown timer runs while balls and gloves
 * flash on a grid of targets, and tapping a target scores by how much time is left. Awake sets up
 * the first round. The StartSeconds and StartMilliseconds coroutines drive the timer, and
 * ChangingChild keeps flashing cells. Shoot, or the timer reaching zero, stops these coroutines,
 * shows a result popup and colours one round dot. EndOfMatchScene or TimerIsZero then calls
 * NextMission, which resets and restarts them, until round five opens the end popup through
 * CommonUI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ArabicSupport;

public class PenaltyNavigation : MonoBehaviour {

	public GameObject gamePanel, quitPanel , popUpPanel , pausePanel ,
	Background , popUpImage;

    public GameObject errorSoundObject ,
    rightAnswerSoundObject ;
    
	/// <summary>
	/// gameCounter is the current round from 1 to 5 and also picks the dot at index gameCounter-1;
	/// score is the current round's points and totalScore their running sum.
	/// </summary>
	private int gameCounter, totalScore, score, maxTargets ,
	penaltyMilliSeconds, penaltySeconds;
    
    public Text timerLabel ,
	popupText_EN , popupText_AR;

    /// <summary>
    /// Cleared by Shoot and on timeout so each round takes only one result; ResumeGame sets it
    /// again.
    /// </summary>
    private bool canShoot = true ;
        
    // Perspective Mode
    public Sprite ballLevel71 , ballLevel72;
	public GameObject [] targetsArray , DotsArray;

	// Balls
	public Sprite [] myBallImages, popUpBallImages;

    public int [] numberOfTargets;

    GameObject tempSoundObj ;

    public static bool how_To_Play_Menu=false ;

    GameObject ball,goalkeeper ;
	string popupString_AR;
	
	#region Single
	public static PenaltyNavigation instance = null;
	#endregion
	#region Unity Waking Order
	void Awake()
	{
		Time.timeScale = 1f;
		
		if( instance == null)
			instance = this;
		
		// Max num of targets (9 or 7)
		maxTargets = numberOfTargets[RTS_GameManager.instance.GetSelectedCityID()-1];
		
		// maxTargets must already be set here, because ResumeGame and TargetsGenerator both loop
		// over that many targets.
		ResumeGame();
		
		// The timer starts at 5 seconds and 100 hundredths; StartSeconds drops the seconds to 4 at
		// once, so the label counts down from 4:99.
		penaltySeconds = 5;
		penaltyMilliSeconds = 100;
		

		ResetDots();

		gameCounter = 1;
		totalScore = 0;
		
		TargetsGenerator();

		StartCoroutine("StartSeconds");
	}
	#endregion
	#region Unity Update Methods
	void Update()
	{
        // Set every frame so only single-touch input is handled.
        Input.multiTouchEnabled = false;
	}
	#endregion
	#region Coroutines
	/// <summary>
	/// Runs one step and does not loop: StartMilliseconds restarts it each time its hundredths
	/// reach 0, and the tick is stopped by name before being restarted so only one runs.
	/// </summary>
	IEnumerator StartSeconds()
	{
		if (penaltySeconds != 0)
		{
			StopCoroutine("StartMilliseconds");
			StartCoroutine("StartMilliseconds");
		}
		penaltySeconds -= 1;
		yield return new WaitForSeconds(1f);
	}
	
	IEnumerator StartMilliseconds()
	{
		penaltyMilliSeconds -= 1;
		yield return new WaitForSeconds(0.01f);
		
		if (penaltyMilliSeconds == 0)
		{
			penaltyMilliSeconds = 100;
			StartCoroutine("StartSeconds");
		}
		else 
		{
			timerLabel.text = penaltySeconds + ":" + penaltyMilliSeconds;
			// Example: the label 3:45 gives a score of 345.
			score = 100 * penaltySeconds + penaltyMilliSeconds;
			StartCoroutine("StartMilliseconds");
		}
		// The tick started just above has already counted down, so this fires when the last
		// second reaches 0:0.
		if (penaltySeconds == 0 && penaltyMilliSeconds == 0)
		{
			canShoot = false;
			StoppingCoroutines();
			score = 0;
			timerLabel.text = "0:0";
			MissingTheBall();
			StartCoroutine("TimerIsZero");
		}
		
	}
	#endregion

	#region Mechanism Methods
	void TargetsGenerator()
	{
		for (int a = 0; a < maxTargets ; a++)
		{
			// Enable Transform
			targetsArray[a].SetActive(true);

			if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID() == 7)
			{
				targetsArray[a].transform.FindChild("Ball").GetComponent<Image>().sprite = ballLevel71;
			}else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID() == 7){
				targetsArray[a].transform.FindChild("Ball").GetComponent<Image>().sprite = ballLevel72;
			}else{
				targetsArray[a].transform.FindChild("Ball").GetComponent<Image>().sprite = myBallImages[RTS_GameManager.instance.GetSelectedCityID()-1];
			}
		}
	}
	
	IEnumerator ChangingChild()
	{
		// randChild is in 0..9. A value of 8 or 9 (20%) shows ball and gloves on the same target,
		// 0 to 6 (70%) shows them on two random targets that may coincide, and 7 shows nothing and
		// restarts at once.
		int randNumber = Random.Range(0 , maxTargets);		
		int randChild = Random.Range(0, 10);
		// The flash time shrinks with city ID: ID 1 gives 1 s, and ID 7 gives 1 - 0.63 + 0.09 =
		// 0.46 s.
		float waitTime = 1f - RTS_GameManager.instance.GetSelectedCityID()*0.09f + 0.09f;
		
		if (randChild > 7)
		{
			GameObject theBall = targetsArray[randNumber].transform.FindChild("Ball").gameObject;
			GameObject theGoalKeeper = targetsArray[randNumber].transform.FindChild("Gloves").gameObject;
			
			theBall.SetActive(true);
			theGoalKeeper.SetActive(true);
			
			yield return new WaitForSeconds(waitTime);
			
			theBall.SetActive(false);
			theGoalKeeper.SetActive(false);
		}
		else if (randChild < 7)
		{
			int randNumberForBall = Random.Range(0 , maxTargets);
			int randNumberForGoalKeeper = Random.Range(0 , maxTargets);
			
			GameObject ballCell = targetsArray[randNumberForBall].transform.FindChild("Ball").gameObject;
			GameObject glovesCell = targetsArray[randNumberForGoalKeeper].transform.FindChild("Gloves").gameObject;
			
			ballCell.SetActive(true);
			glovesCell.SetActive(true);
			
			yield return new WaitForSeconds(waitTime);
			
			ballCell.SetActive(false);
			glovesCell.SetActive(false);
		}

		// Restarting by name after each flash keeps the loop going and lets
		// StopCoroutine("ChangingChild") end it.
		StartCoroutine("ChangingChild");
	}
	
	void ResetDots()
	{
		for (int a = 0 ; a < 5 ; a++)
		{
			// Gives all five round dots the unplayed look, white at alpha 51; Shoot and
			// MissingTheBall later colour each one green or red.
			DotsArray[a].GetComponent<Image>().color = new Color32(255, 255, 255, 51);
		}
	}
	
	public void ResumeGame()
	{
		DisableChildren();
		
		// Stopping before starting leaves a single flashing loop running.
		StopCoroutine("ChangingChild");
		StartCoroutine("ChangingChild");
		
		popUpPanel.SetActive(false);
		canShoot = true;
	}

	void DisableChildren()
	{
		for (int a = 0 ; a < maxTargets ; a++)
		{
			GameObject ballCell = targetsArray[a].transform.FindChild("Ball").gameObject;
			GameObject glovesCell = targetsArray[a].transform.FindChild("Gloves").gameObject;
			
			ballCell.SetActive(false);
			glovesCell.SetActive(false);
		}
	}
	
	public void NextMission()
	{
		// Ends any pending EndOfMatchScene so it cannot advance the round a second time.
		StopCoroutine("EndOfMatchScene");
		
		popUpPanel.SetActive(false);
		gameCounter+= 1;
		
		penaltySeconds = 5;
		penaltyMilliSeconds = 100;

        ResumeGame();

		TargetsGenerator();
		StartCoroutine("StartSeconds");
	}
	
	public void Shoot(GameObject targetButton)
	{
		if (canShoot)
		{
			canShoot = false;
			
			StoppingCoroutines();
			
			if (targetButton == null)
			{
				return;
			}
			
			ball = targetButton.transform.Find("Ball").gameObject;
			goalkeeper = targetButton.transform.Find("Gloves").gameObject;

			popUpPanel.SetActive(true);
			
			// The result depends on the tapped cell at tap time: a ball visible without gloves is
			// a goal, ball and gloves both visible is a save, and a hidden ball is a miss.
			if (ball.activeSelf && !goalkeeper.activeSelf)
			{
				// Good Job
				DotsArray[gameCounter-1].GetComponent<Image>().color = new Color32(0, 162, 4, 255);

				tempSoundObj = Instantiate(rightAnswerSoundObject , transform.position,Quaternion.identity)as GameObject;

				popUpImage.GetComponent<Image>().sprite = popUpBallImages[0];
				popupString_AR = " هدففف !!!";
				
				popupText_EN.text = "GOAAAL !!!";
			}
			else if (ball.activeSelf && goalkeeper.activeSelf)
			{
				// Bad Job
				DotsArray[gameCounter-1].GetComponent<Image>().color = new Color32(240, 0, 0, 255);

				tempSoundObj = Instantiate(errorSoundObject , transform.position,Quaternion.identity)as GameObject;

				popUpImage.GetComponent<Image>().sprite = popUpBallImages[1];
				popupString_AR = "الحارس صدّ الكورة";
				popupText_EN.text = "GOAL SAVED";
			}
			else if ( (!ball.activeSelf && !goalkeeper.activeSelf) || (!ball.activeSelf && goalkeeper.activeSelf))
			{
				MissingTheBall();
			}
			else if (ball == null  || (ball == null && goalkeeper == null))
			{
				MissingTheBall();
			}
			
			popupText_AR.text = ArabicFixer.Fix(popupString_AR , false , false);
		
			// CalculateScore reads the same ball and gloves states, so it must run before the next
			// round hides them.
			CalculateScore();

			CommonUI.instance.UpdatingScore(totalScore);
			StartCoroutine("EndOfMatchScene");
		}
		
	}

	public void MissingTheBall()
	{
		// Missed
		popUpPanel.SetActive(true);
		
		// Also called on timeout, where it colours the current round's dot red with no tapped
		// target.
		DotsArray[gameCounter-1].GetComponent<Image>().color = new Color32(240, 0, 0, 255);

		tempSoundObj = Instantiate(errorSoundObject , transform.position,Quaternion.identity)as GameObject;

		popUpImage.GetComponent<Image>().sprite = popUpBallImages[2];
		
		popupString_AR = "ضيعت الهدف";
		popupText_EN.text = "GOAL MISSED";

        popupText_AR.text = ArabicFixer.Fix(popupString_AR , false , false);
	}
	#endregion
	#region Coroutines
	IEnumerator TimerIsZero()
	{
		float waitTimeToNextQuestion = 2f;
		yield return new WaitForSeconds(waitTimeToNextQuestion);
		
		if(gameCounter < 5)
		{
			NextMission();
		}
		else if (gameCounter == 5)
		{
			// After the fifth round, stopping all coroutines halts the timer and the flashing loop
			// before the end popup shows the total.
			StopAllCoroutines();
			popUpPanel.SetActive(false);
			CommonUI.instance.OpenEndPopup(totalScore);
		}	
	}

	public void StoppingCoroutines()
	{
		StopCoroutine("ChangingChild");
		StopCoroutine("StartMilliseconds");
		StopCoroutine("StartSeconds");
	}

	IEnumerator EndOfMatchScene()
	{
		// A goal keeps its popup up for 3 seconds, and any other result for 2.
		if (ball.activeSelf && !goalkeeper.activeSelf)
		{
			yield return new WaitForSeconds(3f);
		}else{
			yield return new WaitForSeconds(2f);
		}


		if(gameCounter < 5)
		{
			NextMission();
		}
		else 
		{
			StopAllCoroutines();
			DisableChildren();
			popUpPanel.SetActive(false);
			CommonUI.instance.OpenEndPopup(totalScore);
		}
	}
	
	void CalculateScore()
	{
		if ((!ball.activeSelf  && !goalkeeper.activeSelf) ||
		    (!ball.activeSelf  && goalkeeper.activeSelf) ||
		    (ball.activeSelf  && goalkeeper.activeSelf))
		{
			// Any result other than a goal scores 0.
			score = 0;
		}
		else if (ball == null  && goalkeeper == null)
		{
			score = 0;
		}
		else
		{
			// While a tick waits, it has already taken one off the hundredths shown in the label,
			// so +1 restores the shown value. Example: with the label at 3:45 the waiting tick
			// holds 44, so 300 + 44 + 1 = 345.
			score = 100 * penaltySeconds + penaltyMilliSeconds + 1;
		}
		totalScore += score;
	}	
	#endregion
}
