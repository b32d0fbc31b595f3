/*
 * Drives the goalie. The buttons and Move set a signed speed in Addable, which FixedUpdate damps,
 * clamps to -1..1 and turns into sideways movement scaled by
 * TinyGoalieManager.Instance.Difficulty. Catching a Ball adds the base score and a timing bonus
 * through the manager, grows the multiplier bar and the streak, and parks the ball under BallPool.
 * Touching a power-up trigger raises Multiplication. Three coroutines animate the floating score,
 * streak and negative-score labels, and each is stopped by name before it is started again, so
 * only one copy of each runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ArabicSupport;

public class PlayerControl : MonoBehaviour
{
	public Sprite DisplayS;
	
	public AudioClip CatchedSound;
	public AudioClip PowerUpSound;
	public AudioClip StreakSound;
	public AudioClip NetSound;
	
	/// <summary>
	/// Damping applied on each FixedUpdate to Addable when the matching button is not held. At 0.9
	/// it shrinks Addable by 10% per tick.
	/// </summary>
	public float Friction = 0.9f;
	public bool UpButton;
	public bool DownButton;
	/// <summary>
	/// Signed input in -1..1. FixedUpdate translates by -Addable, so a negative value moves the
	/// goalie toward +x.
	/// </summary>
	public float Addable;
	public Canvas MyCanvas;
	
	
	public Text MyFirst;
	public Text MyVariable;
	public Text My;
	
	
	
	public Text Score;
	public Text Streak;
	public Text Negative;
	
	private float myFirstAcceleration;
	
	public GameObject OutputScore;
	public GameObject streak;
	
	private Vector3 TextPosition;
	
	public GameObject ArrowsAnimator;

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer> ().sprite = DisplayS;
		MyFirst.text = "My First = " + myFirstAcceleration;
		// The goalie starts each scene at a fixed local position.
		transform.localPosition = new Vector3 (-7.22f, 0f, 0f);
		TextPosition = Score.rectTransform.position;
	}
	
	public void PlayNetSound()
	{
		audio.clip = NetSound;
		audio.Play ();
	}
	
	public void StartingDisplayStreak()
	{
		audio.clip = StreakSound;
		audio.Play ();
		
		// Stopping the coroutine by name first makes quick repeat streaks restart the animation
		// from zero scale.
		StopCoroutine ("StreakDisplay");
		StartCoroutine ("StreakDisplay");
	}
	
	public void StartingDisplayNegativeScore()
	{
		StopCoroutine("NegativeScore");
		StartCoroutine("NegativeScore");
	}
	
	IEnumerator StreakDisplay()
	{
		// The world popup and the UI text share one position. x is picked in -1.5..-0.85 and
		// multiplied by 100 for the canvas, so -1.2 becomes -120, and y 1.45 becomes 145.
		Vector3 po = streak.transform.localPosition;
		po.x = Random.Range (-1.5f,-0.85f);
		po.y = 1.45f;
		streak.transform.localPosition = po;
		po.x *= 100;
		po.y = 145;
		Streak.rectTransform.localPosition = po;
		// Shows the same bonus StreakTest adds, streak*5. At streak 8 it reads 40.
		Streak.text = string.Empty+TinyGoalieManager.Instance.streak*5;
		
		streak.transform.localScale = Vector3.zero;
		
		// Grows by 0.1 per step from 0 until x passes 2, about 20 steps. Each step waits at least
		// one frame.
		while (streak.transform.localScale.x <= 2)
		{				
			yield return new WaitForSeconds (0.005f);
			Vector3 sc = streak.transform.localScale;
			sc.x += 0.1f;
			sc.y += 0.1f;
			streak.transform.localScale = sc;
			Streak.rectTransform.localScale = sc;
		}
		
		yield return new WaitForSeconds(0.5f);
		
		while (streak.transform.localScale.x >= 0)
		{
			yield return new WaitForSeconds (0.005f);
			Vector3 sc = streak.transform.localScale;
			sc.x -= 0.1f;
			sc.y -= 0.1f;
			streak.transform.localScale = sc;
			
			
			Streak.rectTransform.localScale = sc;
		}
		
		// The shrink loop can leave a small negative scale, so the scale is snapped to zero here.
		streak.transform.localScale = Vector3.zero;
	
		Streak.text = string.Empty;
	}
	
	
	IEnumerator NegativeScore()
	{
		Vector3 fpo = new Vector3(0,-25,0);
		Negative.rectTransform.localPosition = fpo;
		// Shows the penalty (10 + streak) * Multiplication. With streak 3 and Multiplication 2 it
		// reads -26.
		Negative.text = "-"+((10+TinyGoalieManager.Instance.streak)*TinyGoalieManager.Instance.Multiplication);
		// Rises 3 units per step from y -25 to 80, about 35 steps. The integer Random.Range
		// excludes its upper bound, so x drifts by -1 or 0 on each step.
		while (Negative.rectTransform.localPosition.y < 80)
		{				
			yield return new WaitForSeconds (0.005f);
			Vector3 po = Negative.rectTransform.localPosition;
			po.y += 3;
			po.x += Random.Range(-1,1);
			Negative.rectTransform.localPosition = po;
		}
		
		Negative.text = string.Empty;
		Negative.rectTransform.localPosition = fpo;
	}
	

	IEnumerator DisplayScorePoint (int s)
	{
		Vector3 po = OutputScore.transform.localPosition;
		OutputScore.transform.localScale =  Vector3.zero;
		Score.rectTransform.localScale = Vector3.zero;
		
		// Placed on the right side, mirroring StreakDisplay's left-side range, with the same 100x
		// scaling for the UI text.
		po.x = Random.Range (0.85f,1.5f);
		po.y = 1.45f;
		OutputScore.transform.localPosition = po;
		po.x *= 100;
		po.y = 145;
		Score.rectTransform.localPosition = po;
		
		if (TinyGoalieManager.Instance.Difficulty == 1)
		{
			Score.text = string.Empty+s;
		}
		else
		{
			Score.text = string.Empty+s;
		}
		
		
		while (OutputScore.transform.localScale.x <= 2)
		{				
			yield return new WaitForSeconds (0.005f);
			Vector3 sc = OutputScore.transform.localScale;
			sc.x += 0.1f;
			sc.y += 0.1f;
			OutputScore.transform.localScale = sc;
			Score.rectTransform.localScale = sc;
		}
		
		yield return new WaitForSeconds(0.5f);
		
		while (OutputScore.transform.localScale.x >= 0)
		{				
			yield return new WaitForSeconds (0.005f);
			Vector3 sc = OutputScore.transform.localScale;
			sc.x -= 0.1f;
			sc.y -= 0.1f;
			OutputScore.transform.localScale = sc;
			Score.rectTransform.localScale = sc;
		}
		OutputScore.transform.localScale = Vector3.zero;
		Score.text = string.Empty;
	}
	
	void OnCollisionEnter2D (Collision2D collision) 
	{
		if (collision.gameObject.tag == "Ball") 
		{
			audio.clip = CatchedSound;
			audio.Play();
			
			// The base catch score is 10 per multiplier level and is added before the timing
			// bonus.
			TinyGoalieManager.Instance.AddScore(10*TinyGoalieManager.Instance.Multiplication);
			
			float extrascore = 0;
			// A ball caught with timeScoreAdding under 1.2 earns (1.2 - t) * 20 * Difficulty. For
			// example, t = 0.7 at Difficulty 3 gives 30.
			if (collision.gameObject.GetComponent<BallScript>().timeScoreAdding < 1.2f)
			{
				extrascore = (1.2f - collision.gameObject.GetComponent<BallScript>().timeScoreAdding)*20f*TinyGoalieManager.Instance.Difficulty;
			}
			StopCoroutine("DisplayScorePoint");
			// The popup shows the whole points added: the base plus (int)extrascore.
			StartCoroutine("DisplayScorePoint",(int)(extrascore+(10*TinyGoalieManager.Instance.Multiplication)));
			
			TinyGoalieManager.Instance.AddScore((int)extrascore);
			
			// Five catches fill the bar (5 x 0.2). UpdatingBar then spawns a power-up and resets
			// the bar.
			TinyGoalieManager.Instance.MultiplierBarRatio += 0.2f;
			
			TinyGoalieManager.Instance.streak++;
			
			// topstreak climbs one step at a time, which keeps it equal to streak once streak
			// passes it.
			if (TinyGoalieManager.Instance.topstreak < TinyGoalieManager.Instance.streak)
			{
				TinyGoalieManager.Instance.topstreak++;
			}
			
			// StreakTest runs after the increment, so its every-fourth-catch bonus sees the new
			// count.
			TinyGoalieManager.Instance.StreakTest();
			
			// Moving the ball off GamePanel means AddingBalls' end-of-round search by name no
			// longer finds it.
			collision.transform.parent = TinyGoalieManager.Instance.BallPool.transform;
			
			collision.gameObject.SetActive(false);
			
			TinyGoalieManager.Instance.UpdatingBar();
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.tag == "Tiny Goalie PowerUp")
		{
			audio.clip = PowerUpSound;
			audio.Play();
		
			collider.transform.parent = TinyGoalieManager.Instance.BallPool.transform;
			
			// The multiplier grows only while the round is running.
			if (TinyGoalieManager.Instance.Game)
			{
				TinyGoalieManager.Instance.Multiplication++;
			}
			
			// Leaving the collider under PowerUpPool lets UpdatingBar reuse it instead of
			// instantiating a new one.
			collider.transform.parent = TinyGoalieManager.Instance.PowerUpPool.transform;
			
			collider.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Pointer handlers: each Down_ method sets its held flag and the matching Up_ method clears
	/// it. All four re-enable the arrows Animator.
	/// </summary>
	public void Up_UpButton()
	{
		ArrowsAnimator.GetComponent<Animator>().enabled = true;
		UpButton = false;
	}
	public void Down_UpButton()
	{
		ArrowsAnimator.GetComponent<Animator>().enabled = true;
		UpButton = true;
		
	}
	public void Down_DownButton()
	{
		ArrowsAnimator.GetComponent<Animator>().enabled = true;
		DownButton = true;
	}
	public void Up_DownButton()
	{
		ArrowsAnimator.GetComponent<Animator>().enabled = true;
		DownButton = false;
	}
	
	/// <summary>
	/// Axis input overwrites Addable directly, inverted on y. FixedUpdate damps it whenever no
	/// button is held.
	/// </summary>
	public void Move( Vector2 axis)
	{
		Addable = -axis.y;
	}

	void FixedUpdate () 
	{	
		My.text = "Update = " + Input.acceleration.x;
	
		// Holding Up lowers Addable by 0.1 per tick, and releasing it lets friction decay a
		// negative value toward 0. Down mirrors this, so holding both buttons cancels out.
		if (UpButton) 
		{
			Addable -= 0.1f;
		} 
		
		else if (Addable < 0) 
		{
			Addable *= Friction;
		}
		
		if (DownButton) 
		{
			Addable += 0.1f;
		} 
		
		else if (Addable > 0) 
		{
			Addable *= Friction;
		}
		

		Addable = Mathf.Clamp(Addable, -1 ,1);
	
		// Time.deltaTime is the fixed step inside FixedUpdate. At Difficulty 8, full input moves 6
		// * (1 + 1) = 12 units per second.
		float applyToPosition = -Addable*Time.deltaTime*6*(1 + TinyGoalieManager.Instance.Difficulty/8f);
	
		transform.Translate(applyToPosition, 0 ,0);
		
		// Keeps localPosition.y within -4..5.
		if (transform.localPosition.y > 5)
			{
					
				Vector3 zp = new Vector3(transform.localPosition.x,5,transform.localPosition.z);
				transform.localPosition = zp;
			}
		if (transform.localPosition.y <- 4)
			{
		
				Vector3 zp = new Vector3(transform.localPosition.x,-4,transform.localPosition.z);
				transform.localPosition = zp;
			}
	}
}
